namespace Qualetec.Windows.Presentation.Customer.Controls
{
    partial class MergeCustomerControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblCustomerFrom = new System.Windows.Forms.Label();
            this.txtCustomerFrom = new System.Windows.Forms.TextBox();
            this.lblCustomerTo = new System.Windows.Forms.Label();
            this.cboCustomerTo = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lblCustomerFrom
            // 
            this.lblCustomerFrom.AutoSize = true;
            this.lblCustomerFrom.Location = new System.Drawing.Point(3, 9);
            this.lblCustomerFrom.Name = "lblCustomerFrom";
            this.lblCustomerFrom.Text = "Merge customer";
            // 
            // txtCustomerFrom
            // 
            this.txtCustomerFrom.Location = new System.Drawing.Point(110, 6);
            this.txtCustomerFrom.Name = "txtCustomerFrom";
            this.txtCustomerFrom.ReadOnly = true;
            this.txtCustomerFrom.Size = new System.Drawing.Size(260, 20);
            this.txtCustomerFrom.TabStop = false;
            // 
            // lblCustomerTo
            // 
            this.lblCustomerTo.AutoSize = true;
            this.lblCustomerTo.Location = new System.Drawing.Point(3, 36);
            this.lblCustomerTo.Name = "lblCustomerTo";
            this.lblCustomerTo.Text = "Into customer";
            // 
            // cboCustomerTo
            // 
            this.cboCustomerTo.DisplayMember = "CustomerName";
            this.cboCustomerTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCustomerTo.Location = new System.Drawing.Point(110, 33);
            this.cboCustomerTo.Name = "cboCustomerTo";
            this.cboCustomerTo.Size = new System.Drawing.Size(260, 21);
            this.cboCustomerTo.TabIndex = 0;
            this.cboCustomerTo.ValueMember = "Id";
            // 
            // MergeCustomerControl
            // 
            this.Controls.Add(this.lblCustomerFrom);
            this.Controls.Add(this.txtCustomerFrom);
            this.Controls.Add(this.lblCustomerTo);
            this.Controls.Add(this.cboCustomerTo);
            this.Name = "MergeCustomerControl";
            this.Size = new System.Drawing.Size(380, 62);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCustomerFrom;
        private System.Windows.Forms.TextBox txtCustomerFrom;
        private System.Windows.Forms.Label lblCustomerTo;
        private System.Windows.Forms.ComboBox cboCustomerTo;
    }
}
