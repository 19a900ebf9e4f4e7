namespace Qualetec.Windows.Application.Registration
{
    partial class RegistrationWizardForm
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
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.lblEmailAddress = new System.Windows.Forms.Label();
            this.txtEmailAddress = new System.Windows.Forms.TextBox();
            this.lblGstRegNumber = new System.Windows.Forms.Label();
            this.txtGstRegNumber = new System.Windows.Forms.TextBox();
            this.lblCompanyRegNumber = new System.Windows.Forms.Label();
            this.txtCompanyRegNumber = new System.Windows.Forms.TextBox();
            this.btnFinish = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(12, 15);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Text = "Company Name:";
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new System.Drawing.Point(130, 12);
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(227, 20);
            this.txtCompanyName.TabIndex = 0;
            // 
            // lblEmailAddress
            // 
            this.lblEmailAddress.AutoSize = true;
            this.lblEmailAddress.Location = new System.Drawing.Point(12, 41);
            this.lblEmailAddress.Name = "lblEmailAddress";
            this.lblEmailAddress.Text = "Email Address:";
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.Location = new System.Drawing.Point(130, 38);
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.Size = new System.Drawing.Size(227, 20);
            this.txtEmailAddress.TabIndex = 1;
            // 
            // lblGstRegNumber
            // 
            this.lblGstRegNumber.AutoSize = true;
            this.lblGstRegNumber.Location = new System.Drawing.Point(12, 67);
            this.lblGstRegNumber.Name = "lblGstRegNumber";
            this.lblGstRegNumber.Text = "GST Number:";
            // 
            // txtGstRegNumber
            // 
            this.txtGstRegNumber.Location = new System.Drawing.Point(130, 64);
            this.txtGstRegNumber.Name = "txtGstRegNumber";
            this.txtGstRegNumber.Size = new System.Drawing.Size(227, 20);
            this.txtGstRegNumber.TabIndex = 2;
            // 
            // lblCompanyRegNumber
            // 
            this.lblCompanyRegNumber.AutoSize = true;
            this.lblCompanyRegNumber.Location = new System.Drawing.Point(12, 93);
            this.lblCompanyRegNumber.Name = "lblCompanyRegNumber";
            this.lblCompanyRegNumber.Text = "Company Number:";
            // 
            // txtCompanyRegNumber
            // 
            this.txtCompanyRegNumber.Location = new System.Drawing.Point(130, 90);
            this.txtCompanyRegNumber.Name = "txtCompanyRegNumber";
            this.txtCompanyRegNumber.Size = new System.Drawing.Size(227, 20);
            this.txtCompanyRegNumber.TabIndex = 3;
            // 
            // btnFinish
            // 
            this.btnFinish.Location = new System.Drawing.Point(201, 126);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(75, 23);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(282, 126);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RegistrationWizardForm
            // 
            this.AcceptButton = this.btnFinish;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(369, 161);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.txtCompanyRegNumber);
            this.Controls.Add(this.lblCompanyRegNumber);
            this.Controls.Add(this.txtGstRegNumber);
            this.Controls.Add(this.lblGstRegNumber);
            this.Controls.Add(this.txtEmailAddress);
            this.Controls.Add(this.lblEmailAddress);
            this.Controls.Add(this.txtCompanyName);
            this.Controls.Add(this.lblCompanyName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistrationWizardForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register your company";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.Label lblEmailAddress;
        private System.Windows.Forms.TextBox txtEmailAddress;
        private System.Windows.Forms.Label lblGstRegNumber;
        private System.Windows.Forms.TextBox txtGstRegNumber;
        private System.Windows.Forms.Label lblCompanyRegNumber;
        private System.Windows.Forms.TextBox txtCompanyRegNumber;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Button btnCancel;
    }
}
