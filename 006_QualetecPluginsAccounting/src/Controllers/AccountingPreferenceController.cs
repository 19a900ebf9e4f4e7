/*
 * Runs the accounting preference page. It subscribes to SetupWizard before the first
 * LoadPreference. LoadPreference queries the accounting preferences, shows the package name, and
 * puts the package's disabled setting control into the container. When the wizard closes with OK,
 * the handler writes the chosen package and its values back through the preference service. It
 * then clears the container and calls LoadPreference again, so the page shows what was stored.
 */
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Accounting.Contracts;
using Qualetec.Plugins.Accounting.Preference;
using Qualetec.Windows;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Dialogs;

namespace Qualetec.Plugins.Accounting.Controllers
{
    /// <summary>
    /// Fills the accounting preference page: the chosen package's name, and the package's own
    /// setting control (from its label) loaded with the stored values, shown but not edited there;
    /// its Setup Wizard chooses the package and its settings and stores them.
    /// </summary>
    public class AccountingPreferenceController
    {
        /// <summary>
        /// The page being filled; it supplies the name field, the setting container and the
        /// SetupWizard event.
        /// </summary>
        private readonly IAccountingPreferenceControl _control;

        public AccountingPreferenceController(IAccountingPreferenceControl control)
        {
            _control = control;
            _control.SetupWizard += OnSetupWizard;
            LoadPreference();
        }

        private void LoadPreference()
        {
            FindPreferenceValueResponse response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                            {PreferenceType = (int) ArgsType.Accounting});
            // A failed query leaves the page blank and shows no message.
            if (!response.Success) return;

            // FirstOrDefault accepts duplicate descriptions and takes the first one, where
            // GetDefaultAccounting's dictionary would throw.
            var package = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "AccountingPackage");
            if (package == null || package.Value == null) return;
            _control.AccountingPackage = package.Value.ToString();

            var plugin = AccountingLoader.GetAccountingProvider(package.Value.ToString()) as IPluginAccounting;
            // With no matching package, or with a package whose Label is null, the page shows the
            // name only.
            if (plugin == null || plugin.Label == null) return;

            // Setup has to run before SetValues so the control exists to take the stored values.
            IAccountingSettingControl setting = plugin.Label.CreateLabel(AccountingEnum.LabelType.AccountingPackageSetting);
            setting.Setup();
            var values = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "AccountingValues");
            if (values != null && values.Value != null) setting.SetValues(values.Value.ToString());

            // A setting that is not a WinForms Control still gets its values, but nothing is
            // shown.
            var control = setting as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                // Disabled because this page only displays the settings; they are changed through
                // the wizard.
                control.Enabled = false;
                _control.AccountingContainer.Controls.Add(control);
            }
        }

        private void OnSetupWizard(object sender, System.EventArgs e)
        {
            // Only plug-ins in the group that implement IPluginAccounting are offered as packages.
            var packages = ((PluginGroup) ApplicationManager.Plugins["Accounting"]).Plugins.Where(p => p is IPluginAccounting).ToArray();
            using (var wizard = new frmPackageWizard("accounting", packages, CreateSetting,
                p => ((IPluginAccounting) p).Label.GetAccountingLabelDescription(AccountingEnum.LabelType.AccountingPackageSetting)))
            {
                // Cancel returns before the clear and reload below, so the page stays as it was.
                if (wizard.ShowDialog() != DialogResult.OK) return;
                // The list is fetched again so the write starts from current values. Single throws
                // if either description is missing or appears twice.
                var values = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                                         {PreferenceType = (int) ArgsType.Accounting}).PreferenceValues;
                var setting = (IAccountingSettingControl) wizard.Setting;
                values.Single(p => p.PreferenceDescription == "AccountingPackage").Value = wizard.Package.Name;
                // A package without a setting control stores null as its values.
                values.Single(p => p.PreferenceDescription == "AccountingValues").Value = setting == null ? null : setting.GetValues();
                UpdatePreferenceValueResponse response =
                    Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest {PreferenceValues = values});
                // A failed update is shown in a message box, and the page is still reloaded from
                // whatever is stored.
                if (!response.Success) MessageBox.Show(response.Message);
            }
            // The container is cleared first, or each reload would add another setting control.
            _control.AccountingContainer.Controls.Clear();
            LoadPreference();
        }

        /// <summary>
        /// Gives the wizard the package's setting control already set up, or null when the package
        /// has no label.
        /// </summary>
        private static object CreateSetting(Plugin package)
        {
            var label = ((IPluginAccounting) package).Label;
            var setting = label == null ? null : label.CreateLabel(AccountingEnum.LabelType.AccountingPackageSetting);
            if (setting != null) setting.Setup();
            return setting;
        }
    }
}
