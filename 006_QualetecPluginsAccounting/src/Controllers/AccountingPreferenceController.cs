using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Accounting.Contracts;
using Qualetec.Plugins.Accounting.Preference;

namespace Qualetec.Plugins.Accounting.Controllers
{
    /// <summary>
    /// Fills the accounting preference page: the chosen package's name, and the package's own
    /// setting control (from its label) loaded with the stored values.
    /// </summary>
    public class AccountingPreferenceController
    {
        private readonly IAccountingPreferenceControl _control;

        public AccountingPreferenceController(IAccountingPreferenceControl control)
        {
            _control = control;
            LoadPreference();
        }

        private void LoadPreference()
        {
            FindPreferenceValueResponse response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                            {PreferenceType = (int) ArgsType.Accounting});
            if (!response.Success) return;

            var package = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "AccountingPackage");
            if (package == null || package.Value == null) return;
            _control.AccountingPackage = package.Value.ToString();

            var plugin = AccountingLoader.GetAccountingProvider(package.Value.ToString()) as IPluginAccounting;
            if (plugin == null || plugin.Label == null) return;

            IAccountingSettingControl setting = plugin.Label.CreateLabel(AccountingEnum.LabelType.AccountingPackageSetting);
            setting.Setup();
            var values = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "AccountingValues");
            if (values != null && values.Value != null) setting.SetValues(values.Value.ToString());

            var control = setting as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                _control.AccountingContainer.Controls.Add(control);
            }
        }
    }
}
