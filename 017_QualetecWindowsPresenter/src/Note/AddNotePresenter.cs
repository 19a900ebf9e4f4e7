/*
 * Sets up the note screen for creating a record. It sets the fixed "Add Note" title and swaps in a
 * brand-new Note before the shared save step. In OnSaved it announces an Add change to observers
 * and then raises Executed with the note's Id.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Note;

namespace Qualetec.Windows.Presenter.Note
{
    public class AddNotePresenter : NotePresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddNotePresenter(
            INoteView view,
            NoteCommandInfo commandInfo
        )
            : base(view, commandInfo)
        {
        }

        #region Protected Methods

        protected override void ProcessDataTobeSaved()
        {
            // Note is replaced before the base call, so whatever the shared save step does with
            // Note applies to a new record rather than an earlier one.
            Note = Qualetec.DorlaBex.Service.Common.DTO.Note.CreateNew();
            base.ProcessDataTobeSaved();
        }

        protected override void OnSaved()
        {
            NotifyChange(Observer.RecordState.Add);

            if (Executed != null)
                Executed(Note.Id);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Note";
        }

        #endregion Protected Methods
    }
}
