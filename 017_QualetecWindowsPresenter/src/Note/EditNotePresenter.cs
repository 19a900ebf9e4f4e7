/*
 * Sets up the note screen for editing. InitializeData fetches the note whose id is the view's
 * UniqueId from the document service and fills the view inside a data-binding block. OnSaved
 * reports an Update change before raising Executed with the note's Id, and the title is always
 * "Edit Note".
 */
using System.Linq;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Note;

namespace Qualetec.Windows.Presenter.Note
{
    using DTO = Qualetec.DorlaBex.Service.Common.DTO;

    public class EditNotePresenter : NotePresenter
    {
        public override event ExecuteItemHandler Executed;

        public EditNotePresenter(
            INoteView view,
            NoteCommandInfo commandInfo
        )
            : base(view, commandInfo)
        {
        }

        #region Protected Methods

        protected override void InitializeData()
        {
            // The finally block makes EndDataBinding run even if fetching or initializing the note
            // throws.
            try
            {
                Note = GetNote();
                View.BeginDataBinding();
                if (Note != null)
                    InitializeNoteData();
                base.InitializeData();
            }
            finally
            {
                View.EndDataBinding();
            }
        }

        protected override void OnSaved()
        {
            NotifyChange(Observer.RecordState.Update);

            if (Executed != null)
                Executed(Note.Id);
        }

        protected override void SetTitle()
        {
            View.Title = "Edit Note";
        }

        #endregion Protected Methods

        #region Private Methods

        private DTO.Note GetNote()
        {
            // FirstOrDefault yields null when the service returns no note for the id, so Note can
            // end up null.
            var note = Qualetec.DorlaBex.Proxy.Agent.DocumentService.FindNote(new FindNoteRequest()
            {
                NoteId = View.UniqueId
            }).Notes.FirstOrDefault();

            return note;
        }

        #endregion Private Methods
    }
}
