using Qualetec.Windows.Presentation.Customer.Controls;

namespace Qualetec.Windows.Presentation.Customer.Forms
{
    partial class MergeCustomerForm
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
            this.mergeCustomerControl = new MergeCustomerControl();
            this.SuspendLayout();
            // 
            // mergeCustomerControl
            // 
            this.mergeCustomerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergeCustomerControl.Name = "mergeCustomerControl";
            this.mergeCustomerControl.TabIndex = 0;
            // 
            // MergeCustomerForm
            // 
            this.ClientSize = new System.Drawing.Size(390, 110);
            this.Controls.Add(this.mergeCustomerControl);
            this.mergeCustomerControl.BringToFront();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MergeCustomerForm";
            this.Text = "Merge Customer";
            this.ResumeLayout(false);
        }

        #endregion

        private MergeCustomerControl mergeCustomerControl;
    }
}
