using Qualetec.Windows.Presentation.CustomerVehicle.Controls;

namespace Qualetec.Windows.Presentation.CustomerVehicle.Forms
{
    partial class CustomerVehicleForm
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
            this.customerVehicleControl = new CustomerVehicleControl();
            this.SuspendLayout();
            // 
            // customerVehicleControl
            // 
            this.customerVehicleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customerVehicleControl.Name = "customerVehicleControl";
            this.customerVehicleControl.TabIndex = 0;
            // 
            // CustomerVehicleForm
            // 
            this.ClientSize = new System.Drawing.Size(360, 110);
            this.Controls.Add(this.customerVehicleControl);
            this.customerVehicleControl.BringToFront();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomerVehicleForm";
            this.Text = "Select Customer and Vehicle";
            this.ResumeLayout(false);
        }

        #endregion

        private CustomerVehicleControl customerVehicleControl;
    }
}
