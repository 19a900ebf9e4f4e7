using Qualetec.Windows.Controls.Editor;

namespace Qualetec.Plugins.Marketing.Preference.Controls
{
    partial class MarketingPreferenceControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnSetupWizard = new System.Windows.Forms.Button();
            this.pnlMarketingSettingContainer = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMarketingPackage = new Qualetec.Windows.Controls.Editor.QualetecTextBox();
            this.SuspendLayout();
            // 
            // btnSetupWizard
            // 
            this.btnSetupWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSetupWizard.Location = new System.Drawing.Point(509, 1);
            this.btnSetupWizard.Name = "btnSetupWizard";
            this.btnSetupWizard.Size = new System.Drawing.Size(100, 23);
            this.btnSetupWizard.TabIndex = 9;
            this.btnSetupWizard.Text = "Setup Wizard";
            this.btnSetupWizard.UseVisualStyleBackColor = true;
            // 
            // pnlMarketingSettingContainer
            // 
            this.pnlMarketingSettingContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlMarketingSettingContainer.Location = new System.Drawing.Point(7, 29);
            this.pnlMarketingSettingContainer.Name = "pnlMarketingSettingContainer";
            this.pnlMarketingSettingContainer.Size = new System.Drawing.Size(604, 232);
            this.pnlMarketingSettingContainer.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Marketing package";
            // 
            // txtMarketingPackage
            // 
            this.txtMarketingPackage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMarketingPackage.DisplayToolTip = false;
            this.txtMarketingPackage.Enabled = false;
            this.txtMarketingPackage.Location = new System.Drawing.Point(116, 3);
            this.txtMarketingPackage.MaxValue = int.MaxValue;
            this.txtMarketingPackage.MinValue = 0;
            this.txtMarketingPackage.Name = "txtMarketingPackage";
            this.txtMarketingPackage.PreFillText = null;
            this.txtMarketingPackage.RequiredField = false;
            this.txtMarketingPackage.Size = new System.Drawing.Size(387, 20);
            this.txtMarketingPackage.TabIndex = 6;
            this.txtMarketingPackage.TextBoxType = TextBoxType.Text;
            this.txtMarketingPackage.ToolTipText = null;
            this.txtMarketingPackage.ToolTipTitle = "";
            this.txtMarketingPackage.ValidationMessage = null;
            // 
            // MarketingPreferenceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSetupWizard);
            this.Controls.Add(this.pnlMarketingSettingContainer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMarketingPackage);
            this.Name = "MarketingPreferenceControl";
            this.Size = new System.Drawing.Size(615, 263);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnSetupWizard;
        private System.Windows.Forms.Panel pnlMarketingSettingContainer;
        private System.Windows.Forms.Label label1;
        private Qualetec.Windows.Controls.Editor.QualetecTextBox txtMarketingPackage;
    }
}
