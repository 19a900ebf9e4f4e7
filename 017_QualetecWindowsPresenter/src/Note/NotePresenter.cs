/*
 * Base class for note editing screens that keeps one Note record in step with the view.
 * InitializeNoteData fills the view from Note, and ProcessDataTobeSaved copies the edits back. The
 * owner comes from the command info instead of the view. Execute sends Note to the document
 * service and reports whether the save succeeded, and NotifyChange publishes the note to change
 * subscribers.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.View.Note;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Presenter.Note
{
    /// <summary>
    /// Respondible in binding, initializing data, and interacting with the view
    /// </summary>
    public abstract class NotePresenter : ModePresenter<INoteView>
    {
        private NoteCommandInfo commandInfo;

        public NotePresenter(INoteView view, NoteCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        protected NoteCommandInfo CommandInfo { get { return commandInfo; } }

        protected DTO.Note Note { get; set; }

        protected override void InitializeData()
        {
            // Base initialization runs first, and then the title is set.
            base.InitializeData();
            SetTitle();
        }

        protected void InitializeNoteData()
        {
            // Note must be set before this call, because none of these lines checks for null.
            View.Note.OwnerId = Note.OwnerId;
            View.Note.Subject = Note.Subject;
            View.Note.DateEntered = Note.DateEntered;
            // The description is stored as bytes on the record and turned into text for display;
            // ProcessDataTobeSaved does the reverse.
            View.Note.Description = Utilities.BytesToString(Note.Description);
        }

        protected override void ProcessDataTobeSaved()
        {
            // The owner always comes from the command info the presenter was created with, so an
            // owner value shown in the view is ignored on save.
            Note.OwnerId = CommandInfo.OwnerId;
            Note.Subject = View.Note.Subject;
            Note.DateEntered = View.Note.DateEntered;
            Note.Description = Utilities.StringToBytes(View.Note.Description); 
        }

        protected override bool Execute()
        {
            // Sends the Note as it stands, so its fields must be filled from the view before this
            // runs.
            var response = Agent.DocumentService.SaveNote(new SaveNoteRequest { Note = Note }) as SaveNoteResponse;

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save note");
            }
            // The success flag is returned to the caller. On failure a warning with the service
            // message is shown first.
            return response.Success;
        }

        protected void NotifyChange(RecordState recordState)
        {
            // Publishes a one-element array holding the current Note, so listeners receive only
            // this record and the given state.
            ObserverHelper.GetEvent<RecordChangedEvent<DTO.Note>>().Publish(new RecordChangedEventArgs<DTO.Note>(new[] { Note }, recordState));
        }
    }
}
