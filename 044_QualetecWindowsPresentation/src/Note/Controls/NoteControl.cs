/*
 * A note (memo) on a customer, vehicle or supplier.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Note;

namespace Qualetec.Windows.Presentation.Note.Controls
{
    public class NoteControl : FieldControl, INoteControl
    {
        /// <summary>
        /// Subject and entered date each keep their caption label, so both can be hidden together.
        /// </summary>
        private readonly TextBox _subject, _description;
        private readonly DateTimePicker _entered;
        private readonly Label _subjectLabel, _enteredLabel;

        public NoteControl()
        {
            _subject = TextField("Subject");
            _entered = Date("Date entered");
            _description = Field("Description", new TextBox { Multiline = true, Height = 200, ScrollBars = ScrollBars.Vertical });
            // Finds each caption as the child just before its input in the same parent. The cast
            // throws if a non-Label control sits in that place.
            _subjectLabel = (Label)_subject.Parent.Controls[_subject.Parent.Controls.GetChildIndex(_subject) - 1];
            _enteredLabel = (Label)_entered.Parent.Controls[_entered.Parent.Controls.GetChildIndex(_entered) - 1];
        }

        public IFormHandler FormHandler { set; private get; }
        /// <summary>
        /// Plain storage with no input behind it.
        /// </summary>
        public Guid? OwnerId { get; set; }
        public string Subject { get { return _subject.Text; } set { _subject.Text = value; } }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// Returns a date only while the picker is checked, and the value keeps its time of day.
        /// Setting null clears the check but leaves the old date in the picker.
        /// </summary>
        public DateTime? DateEntered { get { return _entered.Checked ? _entered.Value : (DateTime?)null; } set { _entered.Checked = value.HasValue; if (value.HasValue) _entered.Value = value.Value; } }
        /// <summary>
        /// Hides or shows both the input and its caption, unlike controls that hide only the input.
        /// </summary>
        public bool ShowSubject { set { _subject.Visible = _subjectLabel.Visible = value; } }
        public bool ShowDateEntered { set { _entered.Visible = _enteredLabel.Visible = value; } }
    }
}
