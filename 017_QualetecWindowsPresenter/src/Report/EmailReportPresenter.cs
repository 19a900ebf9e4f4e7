/*
 * Renders a report to PDF files on disk and opens an email composer with those files attached.
 * When the command info asks for it, an audit entry is written once the email is sent.
 * PreparePresenter builds an EmailPresenter from custom properties of the form handler, then
 * InitializeData creates the LocalReport, renders it, closes the output streams and attaches the
 * file paths. Rendering writes each output stream to a file in the ApplicationData folder, and
 * those paths are kept so that Dispose can delete the files later. If a delete fails, Dispose
 * tries to close the process whose main window shows the file, then deletes again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Translators;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presenter.Email;
using Qualetec.Windows.View.Email;
using Qualetec.Windows.View.Report;
using Microsoft.Reporting.WinForms;
using Qualetec.Windows.Reporting;

namespace Qualetec.Windows.Presenter.Report
{

    public class EmailReportPresenter : ReportPresenter<IEmailReportView>
    {
        /// <summary>
        /// Streams handed to the renderer; they stay open until DisposeStream closes them, and the
        /// field is null after that.
        /// </summary>
        private List<Stream> _streams;
        /// <summary>
        /// Full paths of every file created for this report; attached to the email and deleted in
        /// Dispose.
        /// </summary>
        private List<string> _fileNamesUsed;
        /// <summary>
        /// Counts unnamed streams, so the first gets the bare report name and later ones get "_1",
        /// "_2" and so on.
        /// </summary>
        private int pdfFileNameCounter;

        private EmailPresenter _emailPresenter;

        public EmailReportPresenter(IEmailReportView view, EmailReportCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        #region Overrides of BasePresenter

        /// <summary>
        /// The email presenter must exist before InitializeData, because InitializeData attaches
        /// the rendered files to it; the EmailSent handler is hooked only after that.
        /// </summary>
        public override void PreparePresenter()
        {
            View.Title = "New Message";
            var commandInfo = CommandInfo as EmailReportCommandInfo;
            _emailPresenter = new EmailPresenter(View, CreateEmailCommandInfo(commandInfo));
            _emailPresenter.PreparePresenter();
            InitializeData();
            AddEventHandlers();
        }
        
        #endregion

        #region Intiialize event handlers

        private void AddEventHandlers()
        {
            _emailPresenter.EmailSent += emailPresenter_EmailSent;
        }


        private void RemoveEventHandlers()
        {
            _emailPresenter.EmailSent -= emailPresenter_EmailSent;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Audits only when RecordLogOnEmail is set; for subject "Invoice" sent to a and b the
        /// description is "Email [Invoice] has been sent to a,b", and a missing ObjectId becomes
        /// Guid.Empty.
        /// </summary>
        private void emailPresenter_EmailSent(EmailClient email)
        {
            var commandInfo = CommandInfo as EmailReportCommandInfo;

            if (commandInfo.RecordLogOnEmail)
            {
                string description = string.Format("Email [{0}] has been sent to {1}", email.Subject, string.Join(",", email.To));

                Agent.CompanyService.Audit(new AuditRequest
                    {
                        AuditLog = new AuditLog
                            {
                                Id = Guid.NewGuid(),
                                AuditableId = _emailPresenter.CommandInfo.ObjectId.GetValueOrDefault(),
                                Description = description,
                                AuditableType = (int)commandInfo.AuditableType
                            }
                    });
            }
        }

        #endregion

        /// <summary>
        /// Each custom property is read with an "as" cast, so a missing property or one of another
        /// type leaves that field null.
        /// </summary>
        private EmailCommandInfo CreateEmailCommandInfo(EmailReportCommandInfo info)
        {
            return new EmailCommandInfo
            {
                MailTo = info.FormHandler.CustomProperty("EmailToAddress") as string,
                TemplateTranslator = info.ReportEventArgs.Translator,
                ObjectId = info.FormHandler.CustomProperty("ObjectId") as Guid?,
                Params = info.FormHandler.CustomProperty("Params") as KeyValue<string, string>[]
            };
        }

        #region Overrides of FormPresenter

        /// <summary>
        /// The streams are closed before the paths are attached, so the files are fully written;
        /// the finally block clears the busy state even when rendering throws.
        /// </summary>
        protected override void InitializeData()
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                LocalReport = new LocalReport();
               
                CreateReport();
                RenderDocument();
                DisposeStream();
                _emailPresenter.AttachFiles(_fileNamesUsed);
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        private void InitializeEmailToAddress()
        {
            var commandInfo = CommandInfo as EmailReportCommandInfo;

            if (commandInfo.FormHandler != null)
            {
                View.EmailHeader.MailTo = commandInfo.FormHandler.CustomProperty("EmailToAddress") as string;
            }
        }

        /// <summary>
        /// The lists are reset on each render; Render calls CreateStrem once per output stream, and
        /// each stream is then rewound to position 0.
        /// </summary>
        private void RenderDocument()
        {
            _streams = new List<Stream>();
            _fileNamesUsed = new List<string>();
            Warning[] warnings;

            LocalReport.Render("PDF", GetDeviceInfo(LocalReport, ReportFormat.PDF), CreateStrem, out warnings);

            foreach (Stream stream in _streams)
            {
                stream.Position = 0;
            }
        }


        /// <summary>
        /// Stream callback for LocalReport.Render. With a blank name and report "Sales", the first
        /// call gives "Sales" and the second gives "Sales_1"; the renderer supplies the extension.
        /// </summary>
        protected Stream CreateStrem(string name, string fileNameExtension, System.Text.Encoding encoding, string mimeType, bool willSeek)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                if (pdfFileNameCounter > 0)
                {
                    name = string.Format("{0}_{1}", CommandInfo.ReportEventArgs.ReportName, pdfFileNameCounter.ToString());
                }
                else
                {
                    name = CommandInfo.ReportEventArgs.ReportName;
                }

                pdfFileNameCounter++;
            }

            var filePath = string.Format("{0}\\{1}.{2}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name, fileNameExtension);

            // An existing file is never reused; a numbered variant is chosen instead.
            filePath = GetUniqueFileName(filePath);
            _fileNamesUsed.Add(filePath);


            Stream stream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);
            _streams.Add(stream);
            
            return stream;
        }

        /// <summary>
        /// For an existing "Sales.pdf" it tries "Sales(1).pdf", then "Sales(2).pdf", and so on
        /// until a path does not exist; the counter restarts at 1 on each call.
        /// </summary>
        private string GetUniqueFileName(string fileName)
        {
            var directory = Path.GetDirectoryName(fileName);
            var filename = Path.GetFileNameWithoutExtension(fileName);
            var extension = Path.GetExtension(fileName);

            var index = 1;

            while (File.Exists(fileName))
            {
                fileName = Path.Combine(directory, string.Format("{0}({1}){2}", filename, index, extension));
                index++;
            }

            return fileName;
        }

        /// <summary>
        /// Because the field is set to null afterwards, a second call, such as the one from
        /// Dispose, does nothing.
        /// </summary>
        private void DisposeStream()
        {
            if (_streams != null)
            {
                foreach (Stream stream in _streams)
                {
                    stream.Close();
                    stream.Dispose();
                }

                _streams.Clear();
                _streams = null;
            }
        }

        /// <summary>
        /// Closes the streams before deleting the files; a delete that throws falls back to
        /// TryForceClose, so one locked file does not stop the others from being handled.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();

                if (_emailPresenter != null)
                {
                    _emailPresenter.Dispose();
                }

                if (LocalReport != null)
                {
                    LocalReport.Dispose();
                }

                DisposeStream();

                if (_fileNamesUsed != null)
                {
                    foreach (var file in _fileNamesUsed)
                    {
                        if (File.Exists(file))
                        {
                            try
                            {
                                File.Delete(file);
                            }
                            catch(Exception)
                            {
                                TryForceClose(file);
                            }
                        }
                    }
                }

                if (LocalReport != null)
                {
                    LocalReport.Dispose();
                }

                _emailPresenter = null;
                LocalReport = null;
                _streams = null;
                _fileNamesUsed = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Picks the first process whose main window title contains the file name, asks it to
        /// close, waits up to 5000 ms and deletes again; any exception is swallowed.
        /// </summary>
        private void TryForceClose(string filePath)
        {
            try
            {
                var title = Path.GetFileName(filePath);

                var process = GetProcess().Where(p => p.MainWindowTitle.Contains(title)).FirstOrDefault();

                if (process != null)
                {
                    process.CloseMainWindow();
                    process.WaitForExit(5000);
                    File.Delete(filePath);

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Lazily yields each process from a single Process.GetProcesses snapshot.
        /// </summary>
        private IEnumerable<Process> GetProcess()
        {
            foreach (var p in Process.GetProcesses())
            {
                yield return p;
            }
        }

        #endregion
    }
} 
