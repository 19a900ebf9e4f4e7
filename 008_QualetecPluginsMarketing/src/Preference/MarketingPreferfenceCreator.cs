/*
 * Builds a MarketingPreferenceControl from an IPreference, copying its title, type and name and
 * keeping the preference itself, and stores the page in the inherited Control property before
 * returning it.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.Plugins.Marketing.Preference.Controls;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Plugins.Marketing.Preference
{
    /// <summary>
    /// Makes the marketing preference page for the preference it is given.
    /// </summary>
    public class MarketingPreferfenceCreator : PreferenceCreator
    {
        public override IPreferenceSettingControl Create(IPreference e)
        {
            Control = new MarketingPreferenceControl
                      {
                          Title = e.Title,
                          PreferenceType = e.PreferenceType,
                          Preference = e
                      };
            Control.Name = e.Name;
            return Control;
        }
    }
}
