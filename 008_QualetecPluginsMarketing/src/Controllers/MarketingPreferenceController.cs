using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Plugins.Marketing.Contracts;
using Qualetec.Plugins.Marketing.Preference;

namespace Qualetec.Plugins.Marketing.Controllers
{
    /// <summary>
    /// Fills the marketing preference page: the chosen package's name, and the package's own
    /// setting control (from its label) loaded with the stored values.
    /// </summary>
    public class MarketingPreferenceController
    {
        private readonly IMarketingPreferenceControl _control;

        public MarketingPreferenceController(IMarketingPreferenceControl control)
        {
            _control = control;
            LoadPreference();
        }

        private void LoadPreference()
        {
            FindPreferenceValueResponse response =
                Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest
                                                            {PreferenceType = (int) ArgsType.Marketing});
            if (!response.Success) return;

            var package = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "MarketingPackage");
            if (package == null || package.Value == null) return;
            _control.MarketingPackage = package.Value.ToString();

            var plugin = MarketingPluginLoader.GetMarketingProvider(package.Value.ToString()) as IPluginMarketing;
            if (plugin == null || plugin.Label == null) return;

            IMarketingSettingControl setting = plugin.Label.CreateLabel(MarketingEnum.LabelType.MarketingPackageSetting);
            setting.Setup();
            var values = response.PreferenceValues.FirstOrDefault(p => p.PreferenceDescription == "MarketingValues");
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
