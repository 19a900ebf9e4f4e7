namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    partial class ModelComboControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ModelComboControl";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenu ctxMenu;
        private System.Windows.Forms.MenuItem tsAdd;
        private System.Windows.Forms.MenuItem tsEdit;
    }
}
