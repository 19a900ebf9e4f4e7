/*
 * Prints a report without a preview. PreparePresenter attaches PrintPage and EndPrint handlers to
 * the view's print document and then runs the base preparation. That calls InitializeData, which
 * builds the report into a new LocalReport and renders it as EMF images, one file stream per
 * rendered stream, stored in the user's application data folder. Each PrintPage call draws the
 * next stream and advances a page index shared across calls, until all streams are used. EndPrint
 * writes an audit entry when printing was not cancelled and the command asks for one. Dispose
 * closes the streams and deletes their files.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.IO;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presentation.Report;
using Qualetec.Windows.View.Report;
using ValroRen;
using Microsoft.Reporting.WinForms;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Reporting;

namespace Qualetec.Windows.Presenter.Report
{
    public class PrintReportPresenter : ReportPresenter<IPrintReportView>
    {
        /// <summary>
        /// To Print Document
        /// </summary>
        private int _currentPageIndex;

        /// <summary>
        /// For Storing the generated temporary files
        /// </summary>
        private IList<Stream> _streams;

        /// <summary>
        /// To hold the report names
        /// </summary>
        private IList<string> _fileNamesUsed;

        /// <summary>
        /// The view handed to the base is the print dialog of the command's form builder, which is
        /// cast to ReportFormBuilder.
        /// </summary>
        public PrintReportPresenter(Command command, ReportCommandInfo commandInfo)
            : base(((ReportFormBuilder)command.FormBuilder).PrintDialog, commandInfo)
        {
            
        }

        #region Presenter Overrides

        public override void PreparePresenter()
        {
            // The handlers go on before base.PreparePresenter, because the base runs
            // InitializeData, which renders the pages the PrintPage handler reads.
            AddEventHandlers();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // Creates the report for rendering
            LocalReport = new LocalReport();
            CreateReport();

            // Render it
            RenderDocument();
        }

        #endregion

        /// <summary>
        /// For rendering the report
        /// </summary>
        private void RenderDocument()
        {
            _streams = new List<Stream>();
            _fileNamesUsed = new List<string>();

            // Sets the paper Alignment
            View.PrintDialog.Document.DefaultPageSettings.Landscape = LocalReport.GetDefaultPageSettings().IsLandscape;

            Warning[] warnings;

            // For rendering the report as image
            LocalReport.Render("Image", GetDeviceInfo(LocalReport, ReportFormat.EMF), CreateStrem, out warnings);
            // send stream to the first place
            foreach (Stream st in _streams)
            {
                // After rendering, each stream is rewound so Image.FromStream in
                // Document_PrintPage reads its page from the start.
                st.Position = 0;
            }
        }
        

        /// <summary>
        /// Stream factory passed to LocalReport.Render and called for each stream the render needs.
        /// Each name becomes the file applicationData\name.extension, opened with FileMode.Create,
        /// so an existing file of that name is overwritten. The path goes into _fileNamesUsed for
        /// deletion in Dispose, and the stream into _streams for printing.
        /// </summary>
        protected Stream CreateStrem(string name, string fileNameExtension, System.Text.Encoding encoding, string mimeType, bool willSeek)
        {
            _fileNamesUsed.Add(string.Format("{0}\\{1}.{2}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name, fileNameExtension));
            // creates a file stream
            var fileStream = new FileStream(
                string.Format("{0}\\{1}.{2}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name, fileNameExtension),
                FileMode.Create, FileAccess.ReadWrite);
            _streams.Add(fileStream);
            return fileStream;
        }

        #region Private Methods

        #region PrintDocument EventHandlers

        /// <summary>
        /// Adds the event handlers for PrintDocument object
        /// </summary>
        private void AddEventHandlers()
        {
            View.PrintDialog.Document.PrintPage += Document_PrintPage;
            View.PrintDialog.Document.EndPrint += Document_EndPrint;
        }

        /// <summary>
        /// Removed event handlers added to the PrintDocument object
        /// </summary>
        private void RemoveEventHandlers()
        {
            View.PrintDialog.Document.PrintPage -= Document_PrintPage;
            View.PrintDialog.Document.EndPrint -= Document_EndPrint;
        }

        /// <summary>
        /// For Drawing the current page while printing
        /// </summary>
        void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Uses the page object of the current page and draws in the event arguments
            var pageImage = System.Drawing.Image.FromStream(_streams[_currentPageIndex]);
            // The page image is stretched to the full page bounds.
            e.Graphics.DrawImage(pageImage, e.PageBounds);
            _currentPageIndex++;
            // With three streams, successive calls use indexes 0, 1 and 2, and the third call sets
            // HasMorePages to false, which ends the job.
            e.HasMorePages = (_currentPageIndex < _streams.Count);
        }

        #region Printing

        /// <summary>
        /// Records the audit log when printing ends
        /// </summary>
        void Document_EndPrint(object sender, PrintEventArgs e)
        {
            // A cancelled print job writes no audit entry.
            if (!e.Cancel)
            {
                // record log on print
                if (CommandInfo.RecordLogOnPrint)
                {
                    var logDescription = string.Format("You printed report {0} using {1} layout",
                        CommandInfo.ReportEventArgs.ReportName,
                        CommandInfo.ReportEventArgs.ReportTemplate.ReportDescription);

                    // The audited record comes from the form handler's ObjectId property. If that
                    // value is not a Guid, the as operator gives null and no entry is written.
                    var objectId = CommandInfo.FormHandler.CustomProperty("ObjectId") as Guid?;
                    if (objectId.HasValue)
                    {
                        // The entry gets a new id, the report and layout description built above,
                        // and the command's auditable type cast to int.
                        Agent.CompanyService.Audit(new AuditRequest
                            {
                                AuditLog = new AuditLog
                                {
                                    Id = Guid.NewGuid(),
                                    AuditableId = objectId.Value,
                                    Description = logDescription,
                                    AuditableType = (int)CommandInfo.AuditableType
                                }
                            });
                    }
                }
            }
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();

                if (LocalReport != null)
                {
                    LocalReport.Dispose();
                }

                // Streams are closed before the deletion below, so the files are no longer held
                // open when File.Delete runs.
                if (_streams != null)
                {
                    foreach (Stream stream in _streams)
                    {
                        stream.Close();
                        stream.Dispose();
                    }

                    _streams.Clear();
                }

                if (_fileNamesUsed != null)
                {
                    foreach (var fileName in _fileNamesUsed)
                    {
                        // Names whose file no longer exists are skipped.
                        if (File.Exists(fileName))
                            File.Delete(fileName);
                    }

                    _fileNamesUsed.Clear();
                }

                _streams = null;
                _fileNamesUsed = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
