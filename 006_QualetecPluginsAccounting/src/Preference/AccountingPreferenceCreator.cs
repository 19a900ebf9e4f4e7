/*
 * Builds the accounting preference page. Create fills an AccountingPreferenceControl with the
 * preference's title, its type and the preference itself, and keeps it in the inherited Control
 * property.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.Plugins.Accounting.Preference.Controls;
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Plugins.Accounting.Preference
{
    /// <summary>
    /// Makes the accounting preference page for the preference it is given.
    /// </summary>
    public class AccountingPreferenceCreator : PreferenceCreator
    {
        public override IPreferenceSettingControl Create(IPreference e)
        {
            Control = new AccountingPreferenceControl
                      {
                          Title = e.Title,
                          PreferenceType = e.PreferenceType,
                          Preference = e
                      };
            // The name is set after the initializer, and the returned control is the same one kept
            // in Control.
            Control.Name = e.Name;
            return Control;
        }
    }
}
