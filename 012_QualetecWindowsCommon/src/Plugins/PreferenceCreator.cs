/*
 * Subclasses turn a preference into its setting control; Control is a separate settable slot.
 */
using Qualetec.DorlaBex.Model;

namespace Qualetec.Windows.Common.Plugins
{
    public abstract class PreferenceCreator
    {
        public abstract IPreferenceSettingControl Create(IPreference e);
        public IPreferenceSettingControl Control { get; set; }
    }
}
