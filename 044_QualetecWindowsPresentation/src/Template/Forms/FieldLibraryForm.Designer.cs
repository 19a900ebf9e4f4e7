namespace Qualetec.Windows.Presentation.Template.Forms
{
    partial class FieldLibraryForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lvFields = new System.Windows.Forms.ListView();
            this.colKey = new System.Windows.Forms.ColumnHeader();
            this.colDescription = new System.Windows.Forms.ColumnHeader();
            this.colFormat = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvFields
            // 
            this.lvFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colKey, this.colDescription, this.colFormat });
            this.lvFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFields.FullRowSelect = true;
            this.lvFields.MultiSelect = false;
            this.lvFields.Name = "lvFields";
            this.lvFields.View = System.Windows.Forms.View.Details;
            this.lvFields.DoubleClick += new System.EventHandler(this.lvFields_DoubleClick);
            this.colKey.Text = "Field";
            this.colKey.Width = 160;
            this.colDescription.Text = "Description";
            this.colDescription.Width = 220;
            this.colFormat.Text = "Format";
            this.colFormat.Width = 80;
            // 
            // FieldLibraryForm
            // 
            this.ClientSize = new System.Drawing.Size(480, 400);
            this.Controls.Add(this.lvFields);
            this.Name = "FieldLibraryForm";
            this.Text = "Field Library";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView lvFields;
        private System.Windows.Forms.ColumnHeader colKey;
        private System.Windows.Forms.ColumnHeader colDescription;
        private System.Windows.Forms.ColumnHeader colFormat;
    }
}
