/*
 * Preference page that shows the chosen marketing package name in a disabled text box and offers a
 * panel for package-specific controls. Setup builds a MarketingPreferenceController from the page
 * and hooks the wizard button. Button clicks are passed on as the SetupWizard event, with the
 * button as sender. The page always reports itself valid, has no help topic and does not supply
 * preference values. Dispose unhooks the button handler that Setup attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Controls;
using Qualetec.Plugins.Marketing.Controllers;
using static Qualetec.Windows.Common.Help.HelpFile;

namespace Qualetec.Plugins.Marketing.Preference.Controls
{
    public partial class MarketingPreferenceControl : QualetecControl, IMarketingPreferenceControl
    {
        /// <summary>
        /// Created in Setup from this page and null until Setup runs.
        /// </summary>
        private MarketingPreferenceController _controller;

        #region Public Implementation

        /// <summary>
        /// Setup events and initial values
        /// </summary>
        public override void Setup()
        {
            // Each call makes a new controller and adds another click handler, so a second call
            // would raise SetupWizard twice per click.
            _controller = new MarketingPreferenceController(this);

            AddEventHandlers();

            base.Setup();
        }

        /// <summary>
        /// Name of marketing package
        /// </summary>
        [Browsable(false)]
        public string MarketingPackage
        {
            // The box is disabled in the designer, so in this code the displayed name changes only
            // through this setter.
            set { txtMarketingPackage.Text = value; }
        }

        /// <summary>
        /// Container for user controls
        /// </summary>
        [Browsable(false)]
        public Control AccountingContainer
        {
            // The panel is anchored on all four sides, so controls added to it resize with the
            // page.
            get { return this.pnlMarketingSettingContainer; }
        }

        #endregion

        #region IPreferenceSettingControl Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public String Title { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PreferenceType { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IPreference Preference { get; set; }

        /// <summary>
        /// Explicit implementation that forwards to the control's own Name, so the interface and
        /// the control share one value.
        /// </summary>
        String IPreferenceSettingControl.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        bool IPreferenceSettingControl.IsDirty
        {
            get { return IsDirty; }
            set { IsDirty = value; }
        }

        public IPreferenceValue[] GetValues()
        {
            throw new NotSupportedException();
        }

        public Boolean IsValid()
        {
            return true;
        }

        public HelpFileIndex GetHelpIndex()
        {
            return HelpFileIndex.Undefined;
        }

        #endregion

        #region Event handlers

        public event EventHandler SetupWizard;

        /// <summary>
        /// Add event handlers for controls
        /// </summary>
        private void AddEventHandlers()
        {
            btnSetupWizard.Click += new EventHandler(btnSetupWizard_Click);
        }

        /// <summary>
        /// Remove event handlers for controls
        /// </summary>
        private void RemoveEventHandlers()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler that AddEventHandlers added.
            btnSetupWizard.Click -= new EventHandler(btnSetupWizard_Click);
        }

        #region Control Events

        /// <summary>
        /// Fire event to launch marketing package setup wizard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetupWizard_Click(object sender, EventArgs e)
        {
            // With no subscribers the click does nothing.
            if (SetupWizard != null)
            {
                SetupWizard(sender, e);
            }
        }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MarketingPreferenceControl()
        {
            InitializeComponent();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs only on explicit disposal and detaches the button handler before the
                // designer components are released.
                this.RemoveEventHandlers();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
