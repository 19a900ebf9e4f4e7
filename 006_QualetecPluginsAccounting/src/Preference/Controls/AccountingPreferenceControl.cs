/*
 * A Windows Forms preference page for accounting settings. It shows the package name in a disabled
 * text box and hands out a panel for package-specific controls. Setup must run after construction:
 * it creates the controller, passing this control to it, and attaches the button's click handler.
 * Dispose detaches that handler again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualetec.Plugins.Accounting.Controllers;
using static Qualetec.Windows.Common.Help.HelpFile;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Editor;
using Qualetec.Windows.Interfaces;
using Qualetec.DorlaBex.Model;

namespace Qualetec.Plugins.Accounting.Preference.Controls
{
    public class AccountingPreferenceControl : QualetecControl, IAccountingPreferenceControl, IPreferenceSettingControl,IControlDataBinding
    {
        /// <summary>
        /// Raised only when the Setup Wizard button is clicked, with the button as sender; if no
        /// handler is attached, the click does nothing.
        /// </summary>
        public event EventHandler SetupWizard;

        private AccountingPreferenceController _controller;

        private IContainer components;
        private QualetecTextBox qualetecTextBox1;
        private Label label1;
        private Panel pnlAccountingSettingContainer;
        private Button btnSetupWizard;

        public AccountingPreferenceControl()
        {
            InitializeComponent();
        }

        public override void Setup()
        {
            // The controller is created here rather than in the constructor, so it does not exist
            // until Setup is called.
            _controller = new AccountingPreferenceController(this);

            // The click handler is attached only here, so a control whose Setup never runs never
            // raises SetupWizard.
            AddEventHandlers();
            base.Setup();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Title { get; set; }

        /// <summary>
        /// Forwards to the base member, so the interface and the base class share one name value.
        /// </summary>
        string IPreferenceSettingControl.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PreferenceType { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPreference Preference { get; set; }

        /// <summary>
        /// Forwards to the base member, so the dirty flag is shared as well.
        /// </summary>
        bool IPreferenceSettingControl.IsDirty
        {
            get { return base.IsDirty; }
            set { base.IsDirty = value; }
        }

        public IPreferenceValue[] GetValues()
        {
            throw new NotSupportedException();
        }

        public bool IsValid()
        {
            // Always returns true; nothing on this page is validated.
            return true;
        }

        public HelpFileIndex GetHelpIndex()
        {
            return HelpFileIndex.PreferencesAccountingLink;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AccountingPackage
        {
            // Write-only; the text box is disabled in the designer, so the package name can be
            // seen but not edited.
            set
            {
                qualetecTextBox1.Text = value;
            }
        }

        public Control AccountingContainer
        {
            get
            {
                // The panel is anchored on all four sides, so hosted settings resize with this
                // control.
                return pnlAccountingSettingContainer;
            }
        }

        #region Private Methods

        #region Event Handlers

        private void AddEventHandlers()
        {
            btnSetupWizard.Click += this.btnSetupWizard_Click;
        }

        private void RemoveEventHandlers()
        {
            btnSetupWizard.Click -= this.btnSetupWizard_Click;
        }

        private void btnSetupWizard_Click(object sender, EventArgs e)
        {
            if (SetupWizard != null)
            {
                SetupWizard(sender, e);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching with -= has no effect if Setup never attached the handler.
                RemoveEventHandlers();
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.qualetecTextBox1 = new QualetecTextBox();
            this.label1 = new Label();
            this.pnlAccountingSettingContainer = new Panel();
            this.btnSetupWizard = new Button();
            this.SuspendLayout();
            // 
            // qualetecTextBox1
            // 
            this.qualetecTextBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.qualetecTextBox1.DisplayToolTip = false;
            this.qualetecTextBox1.Enabled = false;
            this.qualetecTextBox1.Location = new Point(115, 2);
            this.qualetecTextBox1.MaxValue = int.MaxValue;
            this.qualetecTextBox1.MinValue = 0;
            this.qualetecTextBox1.Name = "qualetecTextBox1";
            this.qualetecTextBox1.PreFillText = null;
            this.qualetecTextBox1.RequiredField = false;
            this.qualetecTextBox1.Size = new Size(387, 20);
            this.qualetecTextBox1.TabIndex = 0;
            this.qualetecTextBox1.TextBoxType = TextBoxType.Normal;
            this.qualetecTextBox1.ToolTipText = null;
            this.qualetecTextBox1.ToolTipTitle = "";
            this.qualetecTextBox1.ValidationMessage = null;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(106, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Accounting package";
            // 
            // pnlAccountingSettingContainer
            // 
            this.pnlAccountingSettingContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.pnlAccountingSettingContainer.Location = new Point(6, 28);
            this.pnlAccountingSettingContainer.Name = "pnlAccountingSettingContainer";
            this.pnlAccountingSettingContainer.Size = new Size(604, 232);
            this.pnlAccountingSettingContainer.TabIndex = 4;
            // 
            // btnSetupWizard
            // 
            this.btnSetupWizard.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnSetupWizard.Location = new Point(508, 0);
            this.btnSetupWizard.Name = "btnSetupWizard";
            this.btnSetupWizard.Size = new Size(100, 23);
            this.btnSetupWizard.TabIndex = 5;
            this.btnSetupWizard.Text = "Setup Wizard";
            this.btnSetupWizard.UseVisualStyleBackColor = true;
            // 
            // AccountingPreferenceControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnSetupWizard);
            this.Controls.Add(this.pnlAccountingSettingContainer);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.qualetecTextBox1);
            this.Name = "AccountingPreferenceControl";
            this.Size = new Size(615, 263);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
