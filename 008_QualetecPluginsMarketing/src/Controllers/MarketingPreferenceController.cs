/*
 * Keeps the marketing preference page in step with the stored Marketing values MarketingPackage
 * and MarketingValues. Construction subscribes to SetupWizard and loads at once. Loading shows the
 * package name and, when the package is an IPluginMarketing with a label, adds its setting control
 * filled with the stored values. After the wizard saves, the container is cleared and the page
 * loaded again.
 */
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Marketing.Contracts;
using Qualetec.Plugins.Marketing.Preference;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Dialogs;

namespace Qualetec.Plugins.Marketing.Controllers
{
    /// <summary>
    /// Fills the marketing preference page: the chosen package's name, and the package's own
    /// setting control (from its label) loaded with the stored values;
    /// its Setup Wizard chooses the package and its settings and stores them.
    /// </summary>
    public class MarketingPreferenceController
    {
        private readonly IMarketingPreferenceControl _control;

        public MarketingPreferenceController(IMarketingPreferenceControl control)
        {
            _control = control;
            _control.SetupWizard += OnSetupWizard;
            LoadPreference();
        }

        private void LoadPreference()
        {
            FindPreferenceValueResponse response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                            {PreferenceType = (int) ArgsType.Marketing});
            // A failed lookup leaves the page blank without a message.
            if (!response.Success) return;

            var package = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "MarketingPackage");
            if (package == null || package.Value == null) return;
            // The package name is shown even when the package cannot be loaded as a marketing
            // plugin below.
            _control.MarketingPackage = package.Value.ToString();

            var plugin = MarketingPluginLoader.GetMarketingProvider(package.Value.ToString()) as IPluginMarketing;
            if (plugin == null || plugin.Label == null) return;

            IMarketingSettingControl setting = plugin.Label.CreateLabel(MarketingEnum.LabelType.MarketingPackageSetting);
            // Setup runs before SetValues, and values are applied only when a MarketingValues
            // entry with a value exists.
            setting.Setup();
            var values = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "MarketingValues");
            if (values != null && values.Value != null) setting.SetValues(values.Value.ToString());

            // A setting that is not a WinForms Control is set up but never shown.
            var control = setting as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                _control.AccountingContainer.Controls.Add(control);
            }
        }

        private void OnSetupWizard(object sender, System.EventArgs e)
        {
            // The wizard is offered only marketing providers, builds their settings through
            // CreateSetting and labels them with each package's setting description.
            using (var wizard = new frmPackageWizard("marketing", MarketingPluginLoader.GetProviders().Where(p => p is IPluginMarketing).ToArray(), CreateSetting,
                p => ((IPluginMarketing) p).Label.GetAccountingLabelDescription(MarketingEnum.LabelType.MarketingPackageSetting)))
            {
                // Cancelling returns here, skipping the clear and reload below.
                if (wizard.ShowDialog() != DialogResult.OK) return;
                // Values are fetched again, and Single throws unless exactly one MarketingPackage
                // and one MarketingValues entry exist.
                var values = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                                         {PreferenceType = (int) ArgsType.Marketing}).PreferenceValues;
                var setting = (IMarketingSettingControl) wizard.Setting;
                values.Single(p => p.PreferenceDescription == "MarketingPackage").Value = wizard.Package.Name;
                // With no setting control the stored values become null.
                values.Single(p => p.PreferenceDescription == "MarketingValues").Value = setting == null ? null : setting.GetValues();
                UpdatePreferenceValueResponse response =
                    Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest {PreferenceValues = values});
                // A failed update only shows the service message; the page is still rebuilt from
                // what is stored.
                if (!response.Success) MessageBox.Show(response.Message);
            }
            _control.AccountingContainer.Controls.Clear();
            LoadPreference();
        }

        /// <summary>
        /// Gives the wizard a set-up setting control for a package, or null when the package has no
        /// label.
        /// </summary>
        private static object CreateSetting(Plugin package)
        {
            var label = ((IPluginMarketing) package).Label;
            var setting = label == null ? null : label.CreateLabel(MarketingEnum.LabelType.MarketingPackageSetting);
            if (setting != null) setting.Setup();
            return setting;
        }
    }
}
