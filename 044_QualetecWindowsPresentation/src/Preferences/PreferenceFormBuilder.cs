/*
 * Builder of the preferences form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Preferences.Forms;

namespace Qualetec.Windows.Presentation.Preferences
{
    /// <summary>
    /// Builds the same preferences form for every form type and mode, and assigns it to Form as
    /// well as returning it.
    /// </summary>
    public class PreferenceFormBuilder : AutoFormBuilder
    {
        public PreferenceFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            Form = new PreferenceForm();
            return Form;
        }
    }
}
