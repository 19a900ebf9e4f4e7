/*
 * Keeps stored report templates in step with .rdl files on disk. Constructing the manager starts a
 * FileSystemWatcher on a ReportTemplates folder beside the executable. Each write to a .rdl file
 * whose name is a GUID reloads that file's bytes into the matching template and sends an update
 * through Agent.ReportService. Handlers are serialized by _changeLock, because watcher events
 * arrive on worker threads. The form builder and presenter factories wire the add, edit and search
 * screens, and search ignores the command info.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Report;
using Qualetec.Windows.Presenter.Report;

namespace Qualetec.Windows.Manager.Report
{
    public class ReportTemplateManager : AutoManager, Contracts.IReportTemplateManager
    {
        /// <summary>
        /// Held in a field so that the watcher, and its Changed subscription, stay reachable after
        /// the constructor returns.
        /// </summary>
        private FileSystemWatcher _watcher;
        /// <summary>
        /// Private lock shared by every Changed callback, so two rapid saves are processed one
        /// after another rather than at the same time.
        /// </summary>
        private readonly object _changeLock = new object();

        /// <summary>
        /// Construct the form holder
        /// </summary>
        public ReportTemplateManager()
            : base(new ReportTemplateFormHolder())
        {
            // The watcher starts during construction. Creating a ReportTemplateManager therefore
            // also creates the ReportTemplates folder if it is absent, and watching begins at
            // once.
            InitializeReportTemplateWatcher();
        }

        #region Overriden methods

        /// <summary>
        /// Report Form Creation
        /// </summary>
        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ReportTemplateFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AddReportTemplatePresenter(command, commandInfo as ReportTemplateCommandInfo);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }


        public override Presenter.IPresenter CreateEditPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditReportTemplatePresenter(command, commandInfo as ReportTemplateCommandInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new ManagerReportTemplatePresenter(command);
        }

        #endregion

        #region [File System Watcher]

        private void InitializeReportTemplateWatcher()
        {
            _watcher = new FileSystemWatcher();
            // Builds the folder path from the executable's directory; for example,
            // C:\App\Client.exe gives C:\App\ReportTemplates.
            string reportTemplateDirectory = string.Format("{0}\\ReportTemplates", Path.GetDirectoryName(Application.ExecutablePath));
            // The directory is created first because setting Path to a missing directory throws
            // ArgumentException.
            if (!Directory.Exists(reportTemplateDirectory))
            {
                Directory.CreateDirectory(reportTemplateDirectory);
            }

            _watcher.Path = reportTemplateDirectory;
            // Only last-write changes to files matching *.rdl are reported, and only Changed is
            // subscribed, so creating, renaming or deleting a template file triggers nothing.
            _watcher.NotifyFilter = NotifyFilters.LastWrite;
            _watcher.Filter = "*.rdl";
            _watcher.Changed += OnChanged;
            _watcher.EnableRaisingEvents = true;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            lock (_changeLock)
            {
                // A single save can raise several Changed events; each one runs its own lookup and
                // update in turn under the lock.
                if (e.ChangeType == WatcherChangeTypes.Changed)
                {
                    TryUpdateReportTemplate(e);
                }
            }
        }

        private void TryUpdateReportTemplate(FileSystemEventArgs e)
        {
            Guid reportTemplateId;
            // The file name without its extension is taken as the template id. A file such as
            // Invoice.rdl fails TryParse and is ignored without contacting the service.
            bool success = Guid.TryParse(Path.GetFileNameWithoutExtension(e.Name), out reportTemplateId);
            if (success)
            {
                // Looks up the template by id; nothing further happens unless the response reports
                // Success.
                var findResponse = Agent.ReportService.FindReportTemplate(new FindReportTemplateRequest
                {
                    ReportTemplateId = reportTemplateId
                });

                if (findResponse.Success)
                {
                    try
                    {
                        //Read file content
                        ReportTemplate reportTemplate = findResponse.ReportTemplates.FirstOrDefault();
                        // The find can succeed yet return no templates; then the method returns
                        // without reading the file.
                        if (reportTemplate == null)
                            return;
                        // FileShare.ReadWrite lets the file open while the editor that just saved
                        // it still holds it open for reading or writing.
                        using (FileStream fs = new FileStream(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            byte[] data = new byte[fs.Length];
                            int toRead = (int)fs.Length;
                            int read = 0;
                            // Stream.Read may return fewer bytes than asked, so the loop advances
                            // the offset until the whole length is read or Read returns 0 at end
                            // of stream. For example, a 10,000-byte file read as 4,096, 4,096 and
                            // 1,808 ends with read at 10,000 and toRead at 0.
                            while (toRead > 0)
                            {
                                int r = fs.Read(data, read, toRead);
                                if (r == 0)
                                    break;
                                read += r;
                                toRead -= r;
                            }
                            toRead = data.Length;
                            // The whole buffer replaces the template's content; the other fields
                            // are sent as the find returned them.
                            reportTemplate.ReportContent = data;
                        }

                        // Sends the template with its new content back through the report service.
                        Agent.ReportService.UpdateReportTemplate(new UpdateReportTemplateRequest
                        {
                            ReportTemplate = reportTemplate
                        });
                    }
                    catch (Exception exc)
                    {
                        // Any exception from the read or the update is shown to the user as a
                        // warning with the exception message instead of escaping the watcher
                        // callback.
                        ApplicationManager.MessageShowWarning(exc.Message, "Warning");
                    }

                }
            }
        }
        #endregion
    }
}
