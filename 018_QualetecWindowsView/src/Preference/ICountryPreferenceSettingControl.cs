/*
 * Data-bound preference setting control holding the default country as an integer.
 */
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.Preference
{
    public interface ICountryPreferenceSettingControl : IPreferenceSettingControl, IControlDataBinding
    {
        int DefaultCountry { get; set; }
    }
}
