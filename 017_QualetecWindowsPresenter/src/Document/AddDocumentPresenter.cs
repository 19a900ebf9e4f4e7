/*
 * Attaches a file (document or photo) to the record named by the command info's id. Browse lets
 * the user pick the file; on save its content is read and stored through the document service,
 * and the new document is announced.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Document;

namespace Qualetec.Windows.Presenter.Document
{
    using Document = Qualetec.DorlaBex.Service.Common.DTO.Document;

    /// <summary>
    /// IsDataValid, ProcessDataTobeSaved, Execute and OnSaved share _document: ProcessDataTobeSaved
    /// builds it, and Execute and OnSaved read it.
    /// </summary>
    public class AddDocumentPresenter : ModePresenter<IDocumentView>
    {
        private readonly DocumentCommandInfo _commandInfo;
        private Document _document;

        /// <summary>
        /// The view is taken from the command's form; a form that is not an IDocumentView leaves
        /// View null.
        /// </summary>
        public AddDocumentPresenter(Command command, DocumentCommandInfo commandInfo)
            : base(command.FormBuilder.Form as IDocumentView)
        {
            // Its UniqueId becomes the OwnerId of the new document.
            _commandInfo = commandInfo;
        }

        public override event ExecuteItemHandler Executed;

        public override void PreparePresenter()
        {
            View.Document.BrowseFile += OnBrowseFile;
            base.PreparePresenter();
        }

        protected override bool IsDataValid(NotifyType notifyType)
        {
            // A blank or missing path fails the check with a warning, and the base validation does
            // not run.
            if (!File.Exists(View.Document.FileName))
            {
                ApplicationManager.MessageShowWarning("Please select a file to attach.", "Add Document");
                return false;
            }
            return base.IsDataValid(notifyType);
        }

        protected override void ProcessDataTobeSaved()
        {
            // A new Guid is made on each call, and the whole file is read into Content, so the
            // file must still exist and be readable at this point.
            _document = new Document
            {
                Id = Guid.NewGuid(),
                OwnerId = _commandInfo.UniqueId,
                DocumentName = View.Document.DocumentName,
                Description = View.Document.Description,
                FileName = Path.GetFileName(View.Document.FileName),
                FileExtension = Path.GetExtension(View.Document.FileName),
                Content = File.ReadAllBytes(View.Document.FileName)
            };
        }

        protected override bool Execute()
        {
            // The document goes through SavePhoto as a one-item Photos array.
            var response = Agent.DocumentService.SavePhoto(new SavePhotoRequest { Photos = new[] { _document } });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add document");
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                // Executed listeners receive the new document's Id.
                Executed(_document.Id);
            }
            ObserverHelper.GetEvent<RecordChangedEvent<Document>>().Publish(new RecordChangedEventArgs<Document>(new[] { _document }, RecordState.New));
        }

        protected override void SetTitle()
        {
            View.Title = "Add Document";
        }

        private void OnBrowseFile(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                // Cancelling the dialog leaves the current file and name unchanged.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                View.Document.FileName = dialog.FileName;
                // A name the user has already typed is kept; only a blank one takes the file name
                // without its extension, e.g. plan for plan.pdf.
                if (string.IsNullOrWhiteSpace(View.Document.DocumentName))
                    View.Document.DocumentName = Path.GetFileNameWithoutExtension(dialog.FileName);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the browse handler attached in PreparePresenter.
                View.Document.BrowseFile -= OnBrowseFile;
            }
            base.Dispose(disposing);
        }
    }
}
