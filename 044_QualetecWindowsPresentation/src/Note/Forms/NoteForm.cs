/*
 * Add/edit note.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Note.Controls;
using Qualetec.Windows.View.Note;

namespace Qualetec.Windows.Presentation.Note.Forms
{
    /// <summary>
    /// The attribute gives the title and the builder type that creates this form.
    /// </summary>
    [AutoFormSettings(Title = "Note", FormBuilder = typeof(NoteFormBuilder))]
    public class NoteForm : ModeForm, INoteView
    {
        private readonly NoteControl _note;

        public NoteForm()
        {
            // Part adds the note control under the "Note" caption and returns it.
            _note = Part("Note", new NoteControl());
        }

        /// <summary>
        /// The presenter reaches the fields only through INoteControl.
        /// </summary>
        public INoteControl Note { get { return _note; } }
    }
}
