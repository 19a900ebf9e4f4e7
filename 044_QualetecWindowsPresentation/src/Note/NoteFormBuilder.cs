/*
 * Builder of the add/edit note form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Note.Forms;

namespace Qualetec.Windows.Presentation.Note
{
    /// <summary>
    /// Builds the add/edit note form; the shared AutoFormBuilder base class calls CreateForm.
    /// </summary>
    public class NoteFormBuilder : AutoFormBuilder
    {
        public NoteFormBuilder(IFormInformation formInfo) : base(formInfo)
        {
        }

        protected override QualetecForm CreateForm()
        {
            // Keeps the new form in the inherited Form property and returns it.
            Form = new NoteForm();
            return Form;
        }
    }
}
