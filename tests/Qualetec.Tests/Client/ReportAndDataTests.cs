/*
 * UI-driven integration tests for reports, report templates, the GST return, customer import and
 * export, and quote photos, run against the client's main window. Each test opens a screen through
 * its manager or a ribbon button and picks up the new MDI child with Open. It then fills and
 * presses controls, while the lambda given to Dialogs answers the modal forms that appear and Seen
 * keeps their texts for assertions. Results are checked by querying the in-process server through
 * Server, which makes each call off the UI thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Document.Photo.Controls;
using Qualetec.Windows.Presentation.Quote.Forms;
using Qualetec.Windows.View.Data;
using Qualetec.Windows.View.Document;
using Qualetec.Windows.View.GST;
using Qualetec.Windows.View.Report;
using Qualetec.Windows.View.Export;
using Qualetec.Windows.View.Import;
using TordeMex;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Reports, report templates, GST return, import and export, documents and photos.</summary>
    [SettleScreens]
    public class ReportAndDataTests
    {
        /// <summary>
        /// Waits until the main window has an MDI child of type T that passes which, or any child
        /// of that type when which is null, and returns the first such child. The assignment inside
        /// the lambda keeps the form found on the poll that succeeded.
        /// </summary>
        static T Open<T>(Func<T, bool> which = null) where T : class
        {
            T form = null;
            Dialogs.WaitFor(() => (form = TestClient.MainWindow.MdiChildren.OfType<T>().FirstOrDefault(f => which == null || which(f))) != null);
            return form;
        }

        // The test's own calls go off the UI thread, which goes on pumping: on Mono a call made on it under
        // WinForms' synchronisation context may never get the in-process server's reply.
        static T Server<T>(Func<T> call)
        {
            // The call runs on a pool thread so the UI thread stays free to pump messages. If the
            // call faulted, task.Result rethrows the failure wrapped in an AggregateException.
            var task = Task.Run(call);
            Dialogs.WaitFor(() => task.IsCompleted, 90);
            return task.Result;
        }

        /// <summary>
        /// The quote is added for a fresh customer and kept open. Its photo grid's add button is
        /// checked before and after the first save, and the document form is saved once with no
        /// file and once with one.
        /// </summary>
        [Fact]
        public void Photo_AttachedFromAQuotesPhotosTab_IsStoredOnTheServerAndListed_AndAFileIsRequired()
        {
            TestClient.Show();
            var file = Path.Combine(Path.GetTempPath(), "brake-pads.jpg");
            // Four bytes are enough: the stored Content.Length is compared with 4 at the end.
            File.WriteAllBytes(file, new byte[] { 1, 2, 3, 4 });
            ApplicationManager.Manager<IQuoteManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new QuoteCommandInfo { CustomerId = InvoiceTests.AddCustomer().Id }));
            var quote = Open<QuoteForm>();
            InvoiceTests.Settle(quote);
            // Selecting the tab makes the photo grid on it current before its buttons are
            // inspected.
            var unsaved = (TabPage)quote.Controls.Find("tpPhotos", true).Single();
            ((TabControl)unsaved.Parent).SelectedTab = unsaved;
            Assert.False(Dialogs.All(unsaved).OfType<PhotoGrid>().Single().Buttons.ButtonAdd.Enabled);   // nothing to attach to before the save
            quote.Save();
            // After the save the quote reopens, so the visible form with a non-empty UniqueId is
            // the saved quote.
            quote = Open<QuoteForm>(f => f.Visible && f.UniqueId != Guid.Empty);   // saved, the quote opens for editing
            var page = (TabPage)quote.Controls.Find("tpPhotos", true).Single();
            ((TabControl)page.Parent).SelectedTab = page;
            var grid = Dialogs.All(page).OfType<PhotoGrid>().Single();
            using (var dialogs = new Dialogs(f =>
            {
                var view = f as IDocumentView;
                // Any form that is not a document view is taken to be the message box and is
                // closed with OK.
                if (view == null) { Dialogs.Close(f, DialogResult.OK); return; }   // the refusal's message
                // The first Save has a name but no file, which raises the "Please select a file to
                // attach." message. The second Save, after the file and description are set,
                // stores the photo.
                view.Document.DocumentName = "Brake pads";
                ((QualetecFormMode)view).Save();
                view.Document.FileName = file;
                view.Document.Description = "Front left";
                ((QualetecFormMode)view).Save();
            }))
            {
                grid.Buttons.ButtonAdd.PerformClick();
                // One row in the grid shows that the second save went through, so the refusal did
                // not block the attach.
                Dialogs.WaitFor(() => grid.GridResult.Rows.Count == 1);
                Assert.Contains(dialogs.Seen, t => t.Contains("Please select a file to attach."));
            }
            // The photo is read back by the quote's id, which ties it to that owner.
            var photo = Server(() => Agent.DocumentService.FindPhoto(new FindPhotoRequest { OwnerId = quote.UniqueId })).Photos.Single();
            Assert.Equal(new object[] { "Brake pads", "Front left", "brake-pads.jpg", 4 }, new object[] { photo.DocumentName, photo.Description, photo.FileName, photo.Content.Length });
            quote.Close();
        }

        /// <summary>
        /// Clicks the button found under root by its text.
        /// </summary>
        static void Press(Control root, string text)
        {
            Dialogs.Button(root, text).PerformClick();
        }

        /// <summary>
        /// Uses a new folder named with a GUID so files from earlier runs cannot affect this one.
        /// "Tui, Ltd" is quoted because it contains a comma, and its email field is left empty.
        /// bad.csv has no name column.
        /// </summary>
        [Fact]
        public void ImportExport_ImportsCustomersAndTheirVehicles_ExportsCustomers_AndRequiresTheNameColumn()
        {
            TestClient.Click(TestClient.RibbonButton("Import/Export"));
            var hub = Open<IImportExportDataView>();
            var folder = Path.Combine(Path.GetTempPath(), "qualetec-import-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string customers = Path.Combine(folder, "customers.csv"), vehicles = Path.Combine(folder, "vehicles.csv"), export = Path.Combine(folder, "Customers.csv");
            File.WriteAllText(customers, "Customer Name,Email\r\nAroha Motors,SALES@AROHA.NZ\r\n\"Tui, Ltd\",\r\n");
            File.WriteAllText(vehicles, "Owner Name,Registration Number,Make\r\nAroha Motors,ABC123,Toyota\r\n\"Tui, Ltd\",XYZ9,Mazda\r\n");
            File.WriteAllText(Path.Combine(folder, "bad.csv"), "Email\r\na@b.nz\r\n");
            // The save-file dialog is recognised by its combo box preset to "Customers.csv". Its
            // text is replaced with the full export path and then saved; every other dialog is
            // closed with OK.
            using (var dialogs = new Dialogs(f =>
            {
                var name = Dialogs.All(f).OfType<ComboBox>().FirstOrDefault(c => c.Text == "Customers.csv");
                if (name == null) { Dialogs.Close(f, DialogResult.OK); return; }
                name.Text = export;   // the save-file dialog
                Press(f, "Save");
            }))
            {
                // bad.csv goes first so its mapping refusal is Seen[0]. Customers are then
                // imported before vehicles, so Seen[1] and Seen[2] are the two import counts.
                foreach (var import in new[] { new[] { "Import customers", "bad.csv" }, new[] { "Import customers", "customers.csv" }, new[] { "Import vehicles", "vehicles.csv" } })
                {
                    Press((Form)hub, import[0]);
                    // Only the import form currently shown is taken, which is the one the press
                    // just opened.
                    var form = TestClient.MainWindow.MdiChildren.OfType<IImportView>().Cast<Form>().Single(f => f.Visible);
                    // The file box is the text box whose parent also holds a label reading "File".
                    Dialogs.All(form).OfType<TextBox>().First(t => t.Parent.Controls.OfType<Label>().Any(l => l.Text == "File")).Text = Path.Combine(folder, import[1]);
                    Press(form, "&Import");
                    // The form is closed and pending messages are pumped before the next press
                    // opens a new import form.
                    form.Close();
                    Application.DoEvents();
                }
                Press((Form)hub, "Export customers");
                Press(Open<IExportView>() as Form, "&Export");
                // Five texts are expected: three import messages, the save-file dialog at index 3,
                // and the export count at index 4.
                Dialogs.WaitFor(() => dialogs.Seen.Count == 5);   // the save-file dialog, then the count
                Assert.Contains("Map a column to CustomerName.", dialogs.Seen[0]);
                Assert.Contains("2 customer(s) imported", dialogs.Seen[1]);
                Assert.Contains("2 vehicle(s) imported", dialogs.Seen[2]);
                Assert.Contains("record(s) exported", dialogs.Seen[4]);
            }
            var names = Server(() => Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest())).Customers.Select(c => c.CustomerName).ToList();
            Assert.Contains("Aroha Motors", names);
            Assert.Contains("Tui, Ltd", names);
            // Vehicles are matched to customers by owner name, so ABC123 must belong to Aroha
            // Motors.
            Assert.Equal("Aroha Motors", Server(() => Agent.AccountReceivableService.FindVehicleSummary(new FindVehicleSummaryRequest())).Vehicles.Single(v => v.RegistrationNo == "ABC123").ClientName);
            // The exported name is quoted again because of its comma.
            Assert.Contains("\"Tui, Ltd\"", File.ReadAllText(export));
        }
            [Fact]
        public void GstReturn_ForAPeriod_IsPreviewedWithTheServersFigures()
        {
            TestClient.Show();
            ((IWindowManager)ApplicationManager.Manager<IGSTReturnManager>()).Execute(new SearchCommand(pCommandInfo: new GSTCommandInfo { CultureName = "en-NZ" }));
            var gst = Open<IManageGSTReturnView>();
            gst.GstReturnQueryControl.Start = DateTime.Today.AddMonths(-2);
            gst.GstReturnQueryControl.End = DateTime.Today;
            gst.GstReturnQueryControl.DebitAdjustment = 12;
            gst.GstReturnQueryControl.CreditAdjustment = 3;
            Press((Form)gst, "&Print");
            var preview = (Form)Open<IPreviewReportView>();
            Dialogs.WaitFor(() => preview.Visible);
            var text = Dialogs.All(preview).OfType<TextBox>().Single().Text;
            Assert.Contains("DebitAdjustment=12.00;", text);
            Assert.Contains("CreditAdjustment=3.00;", text);
        }

        /// <summary>
        /// The bill's dates come from DateTime.Now and carry a time of day, while the period is
        /// Start = End = Today. The report must still include the bill.
        /// </summary>
        [Fact]
        public void GstReturn_ForAPeriodEndingToday_CountsABillEnteredToday()
        {
            TestClient.Show();
            var bill = SupplierInvoice.CreateNew(InvoiceType.Invoice);
            bill.SupplierId = Server(() => PurchasingTests.NewSupplier("Gst Parts")).Id; bill.SupplierInvoiceNumber = "GP-1";
            bill.SupplierInvoiceDate = bill.SupplierInvoiceDueDate = DateTime.Now;   // as the bill screen enters it
            // 1000 + 150 = 1150, the least total purchases the return can show. The assertion uses
            // >= because other bills can fall in the same day.
            bill.Subtotal = 1000; bill.TaxTotal = 150;
            Assert.True(Server(() => Agent.AccountPayableService.AddSupplierInvoice(new AddSupplierInvoiceRequest { SupplierInvoice = bill })).Success);
            ((IWindowManager)ApplicationManager.Manager<IGSTReturnManager>()).Execute(new SearchCommand(pCommandInfo: new GSTCommandInfo { CultureName = "en-NZ" }));
            var gst = Open<IManageGSTReturnView>();
            // A snapshot of the MDI children lets Open pick only the preview opened by this Print,
            // not one left open by another test.
            var before = TestClient.MainWindow.MdiChildren;
            gst.GstReturnQueryControl.Start = gst.GstReturnQueryControl.End = DateTime.Today;
            Press((Form)gst, "&Print");
            var preview = (Form)Open<IPreviewReportView>(f => !before.Contains(f as Form));
            Dialogs.WaitFor(() => preview.Visible);
            // Captures the text between "TotalPurchaseAndExpenses=" and the next ";".
            var purchases = System.Text.RegularExpressions.Regex.Match(Dialogs.All(preview).OfType<TextBox>().Single().Text, "TotalPurchaseAndExpenses=([^;]*);").Groups[1].Value;
            preview.Close();
            ((Form)gst).Close();
            Assert.True(decimal.Parse(purchases) >= 1150, purchases);
        }
            [Fact]
        public void ReportTemplate_CopiedFromTheGstReturnDefault_IsAddedForThatReport()
        {
            TestClient.Click(TestClient.RibbonButton("Report Templates"));
            var list = Open<IManagerReportTemplateView>();
            var types = Dialogs.All((Control)list.ReportTypeGrid).OfType<DataGridView>().Single();
            // Nineteen report types are loaded before one of them can be selected.
            Dialogs.WaitFor(() => types.Rows.Count == 19);
            // CurrentCell is set to the first visible cell of the row with type 19, because a
            // DataGridView refuses an invisible cell as current.
            types.CurrentCell = types.Rows.Cast<DataGridViewRow>().Single(r => ((Report)r.DataBoundItem).ReportTypeId == 19).Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            // Waits until the template grid follows the selection to report 19, so the add button
            // works on that report.
            Dialogs.WaitFor(() => list.ReportTemplateGrid.SelectedReportTemplate != null && list.ReportTemplateGrid.SelectedReportTemplate.ReportTypeId == 19);
            ((QualetecGrid)list.ReportTemplateGrid).Buttons.ButtonAdd.PerformClick();
            var add = Open<IReportTemplateView>();
            add.ReportTemplateControl.ReportDesciption = "Workshop copy";
            ((QualetecFormMode)add).Save();
            var templates = Server(() => Agent.ReportService.FindReportTemplateSummary(new FindReportTemplateSummaryRequest { ReportTypeId = 19 })).ReportTemplates;
            // Sorting makes the check independent of the order the server returns templates in.
            Assert.Equal(new[] { "Default", "Workshop copy" }, templates.Select(t => t.ReportDescription).OrderBy(d => d));
        }

        [Fact]
        public void GstReturnReport_EmailedAndPrinted_IsRenderedFromTheServersFigures()
        {
            TestClient.Show();
            var data = new[] { Server(() => Agent.CompanyService.FindGstReturn(new FindGstReturnRequest { Start = DateTime.Today.AddMonths(-1), End = DateTime.Today, DebitAdjustment = 7 })).GstReturn };
            var template = Server(() => Agent.ReportService.FindReportTemplate(new FindReportTemplateRequest { ReportId = 19 })).ReportTemplates.First(t => t.IsSystem);
            // Builds the command info for one report action. Only the action differs between the
            // email and print runs.
            Func<ReportAction, EmailReportCommandInfo> info = action => new EmailReportCommandInfo
            {
                ReportAction = action,
                ReportEventArgs = new ReportEventArgs(19, template, data, TranslatorType.None) { ReportName = "GST Return" },
                FormHandler = new QualetecSearchForm()
            };
            ApplicationManager.Manager<IReportManager>().Execute(new ReportCommand(FormModal.Normal, info(ReportAction.Email)));
            var email = Open<IEmailReportView>();
            // The first attachment's Tag holds the path of the rendered PDF.
            var attachment = (string)email.EmailHeader.Attachments.Items[0].Tag;
            // The name is "GST Return.pdf", or has a number in brackets such as "GST
            // Return(2).pdf".
            Assert.Matches(@"^GST Return(\(\d+\))?\.pdf$", Path.GetFileName(attachment));
            Assert.Contains("DebitAdjustment=7.00;", File.ReadAllText(attachment));
            // an attachment gone before Send is reported, and the form stays open
            File.Delete(attachment);
            email.EmailHeader.MailTo = "ops@example.com";
            // Each warning is closed with OK, and its text is collected so the missing file's name
            // can be found.
            using (var warnings = new Dialogs(f => Dialogs.Close(f, DialogResult.OK)))
            {
                ((QualetecFormMode)email).CommitButton.PerformClick();
                Assert.Contains(warnings.Seen, t => t.Contains(Path.GetFileName(attachment)));
            }
            ((Form)email).Close();

            // No printer is installed here: the print dialog is offered over the rendered pages, and cancelled.
            var page = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GST Return_1.png");
            // The page size is read inside the handler, while the print dialog is up, so it shows
            // the page was rendered before printing was offered.
            long pageBytes = 0;
            using (var dialogs = new Dialogs(f => { pageBytes = new FileInfo(page).Length; Dialogs.Close(f, DialogResult.Cancel); }))
            {
                ApplicationManager.Manager<IReportManager>().Execute(new ReportCommand(FormModal.Normal, info(ReportAction.Print)));
                // Only one dialog appears, and its first line is "Print".
                Assert.Equal("Print", dialogs.Seen.Single().Split('\n')[0]);
            }
            Assert.True(pageBytes > 0);
        }
    }
}
