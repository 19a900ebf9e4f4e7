/*
 * Base class for presenters of the report template form. It fetches a stored template by id
 * through the report service and publishes change notifications for the current ReportTemplate to
 * observers. It can also open a template in Report Builder: the template bytes are written to an
 * .rdl file in a ReportTemplates folder beside the executable, and the builder, found through the
 * registry, is started on that file. Errors during the launch are shown to the user as warnings
 * instead of being thrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.DorlaBex.Service.Common.DTO;
using Microsoft.Win32;
using Qualetec.Observer;
using Qualetec.Windows.View.Report;
using System.Linq;

namespace Qualetec.Windows.Presenter.Report
{
    public abstract class ReportTemplatePresenter: ModePresenter<IReportTemplateView>
    {
        private Command command;
        private ReportTemplateCommandInfo commandInfo;

        #region Constructor

        /// <summary>
        /// The view is the command's form cast with as to IReportTemplateView, which gives null
        /// when the form is another type.
        /// </summary>
        protected ReportTemplatePresenter(Command command, ReportTemplateCommandInfo commandInfo)
            : base(command.FormBuilder.Form as IReportTemplateView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        #endregion

        #region Private Methods

        protected ReportTemplate ReportTemplate { get; set; }

        protected ReportTemplateCommandInfo CommandInfo
        {
            get { return commandInfo; }
        }

        /// <summary>
        /// Gets the report template (rdlc) by the id
        /// </summary>
        /// <param name="reportTemplateId">The report template id</param>
        protected ReportTemplate GetReportTemplate(Guid reportTemplateId)
        {
            var response = Agent.ReportService.FindReportTemplate(new FindReportTemplateRequest
            {
                ReportTemplateId = reportTemplateId
            });

            // A failed service call shows the service message as a warning and returns null. A
            // successful call with no templates also returns null; otherwise the first template is
            // returned.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load report template");
                return null;
            }

            return response.ReportTemplates.FirstOrDefault();
        }

        protected void NotifyChanged(RecordState recordState)
        {
            // Subscribers receive a one-element array holding the current ReportTemplate property,
            // together with the given record state.
            ObserverHelper.GetEvent<RecordChangedEvent<ReportTemplate>>().Publish(
                new RecordChangedEventArgs<ReportTemplate>(new[] { ReportTemplate }, recordState));
        }

        /// <summary>
        /// Launch the report
        /// </summary>
        /// <param name="reportTemplate">The report template to open</param>
        protected void LaunchReportInReportBuilder(ReportTemplate reportTemplate)
        {
            // Does nothing unless the view's template control asks for Report Builder to be
            // launched.
            if (!View.ReportTemplateControl.LaunchReportBuilder)
            {
                return;
            }

            Stream reportTemplateContent = null;

            try
            {
                var rbAppPath = GetReportBuilderAppPath();

                // report builder not found
                if (string.IsNullOrWhiteSpace(rbAppPath))
                {
                    // Thrown only to reach the catch below, which shows the message as a warning.
                    throw new Exception("Report builder could not be found.");
                }

                // report tempaltes directory
                var directory = string.Format("{0}\\ReportTemplates", Path.GetDirectoryName(Application.ExecutablePath));
                // The file is named after the template id, so launching the same template again
                // overwrites the earlier file.
                var path = string.Format("{0}\\{1}.rdl", directory, reportTemplate.Id);

                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // convert byte[] to Stream
                reportTemplateContent = new MemoryStream(reportTemplate.ReportContent);

                // write the report template to file
                using (var fileStream = File.Create(path))
                {
                    // File.Create truncates any existing file, so the file holds only the template
                    // bytes written here.
                    reportTemplateContent.CopyTo(fileStream);
                }

                // launch the report builder
                Process.Start(string.Format(@"{0}\MSReportBuilder.exe", rbAppPath), "\"" + path + "\"");
            }
            catch (Exception ex)
            {
                ApplicationManager.MessageShowWarning(ex.Message, "Warning");
            }
            finally
            {
                // The memory stream is disposed whether or not the launch failed.
                if (reportTemplateContent != null)
                {
                    reportTemplateContent.Dispose();
                }

                reportTemplateContent = null;
            }
        }

        /// <summary>
        /// Returns the report builder app path
        /// </summary>
        private string GetReportBuilderAppPath()
        {
            // Reads the Location value of the Report Builder 2.0 key under Microsoft\Microsoft Sql
            // Server. On a 64-bit system the search starts at SOFTWARE\Wow6432Node. Returns null
            // when the Microsoft Sql Server or Report Builder 2.0 key is absent, which the caller
            // treats as not found.
            string path = null;

            var localMachine = Registry.LocalMachine;
            RegistryKey software = null;

            if (Environment.Is64BitOperatingSystem)
            {
                software = localMachine.OpenSubKey("SOFTWARE\\Wow6432Node");
            }
            else
            {
                software = localMachine.OpenSubKey("SOFTWARE");
            }
            // The stacked using statements close each opened registry key when the block ends.
            using (software)
            using (var microsoft = software.OpenSubKey("Microsoft"))
            using (var ms = microsoft.OpenSubKey("Microsoft Sql Server"))
            {
                if (ms != null)
                {
                    using (var rb = ms.OpenSubKey("Report Builder 2.0"))
                    {
                        if (rb != null)
                        {
                            path = rb.GetValue("Location").ToString();
                        }
                    }
                }
            }

            return path;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears the command references before the base ModePresenter disposal runs.
                command = null;
                commandInfo = null;
            }

            base.Dispose(disposing);
        }
    }
}
