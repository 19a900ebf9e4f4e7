/*
 * The preferences: one page per preference; a change on any page enables the commit button.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Preferences.Controls;
using Qualetec.Windows.View.Preference;

namespace Qualetec.Windows.Presentation.Preferences.Forms
{
    /// <summary>
    /// Preferences screen: a mode form whose single part is the tabbed preference control; the
    /// presenter reaches the pages through PreferenceControl and the edited values through
    /// GetPrefValues.
    /// </summary>
    [AutoFormSettings(Title = "Preferences", FormBuilder = typeof(PreferenceFormBuilder))]
    public class PreferenceForm : ModeForm, IPreferenceView
    {
        private readonly PreferenceControl _preferences;

        public PreferenceForm()
        {
            _preferences = Part("Preferences", new PreferenceControl());
            // Pages raise Changed only for user edits, not while Setup fills them, so loading
            // alone does not call Update.
            _preferences.Changed += (s, e) => Update(true);
            ClientSize = new System.Drawing.Size(680, 520);
        }

        public IPreferenceControl PreferenceControl { get { return _preferences; } }

        public IPreferenceValue[] GetPrefValues()
        {
            return _preferences.GetPrefValues();
        }
    }
}
