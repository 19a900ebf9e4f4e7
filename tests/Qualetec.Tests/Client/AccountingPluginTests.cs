/*
 * Drives the Accounting plug-in of the running client through its forms and checks the results in
 * the services and in the JSON ledger file the local ledger package uses. UseLedger or
 * ChooseInWizard first points the accounting preference at a package and a temp file. Records are
 * made through the services under fresh codes. Export and Import then open their forms from the
 * Accounting ribbon panel, and a Dialogs handler answers each window that appears. The tests then
 * read back accounting references and exported dates and parse the ledger file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CodeFluent.Runtime.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Plugins.Accounting.Forms;
using Qualetec.Plugins.Accounting.Preference.Controls;
using Qualetec.Tests.Support;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Preferences.Forms;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>The Accounting plug-in exports to and imports from the package chosen in the accounting preference (the local ledger).</summary>
    [SettleScreens]
    public class AccountingPluginTests
    {
        // Chooses the local ledger package (or the one named) in the accounting preference, on a new ledger file holding what is given.
        static string UseLedger(object ledger = null, string package = "LocalLedger")
        {
            TestClient.Show();
            var file = Path.GetTempFileName();
            // With no ledger given, this writes the JSON text null; a supplier exported into such
            // a file still gets LL00001.
            File.WriteAllText(file, JsonConvert.SerializeObject(ledger));
            // Single throws unless exactly one preference has each description, so a missing or
            // duplicated accounting preference fails here.
            var prefs = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceType = (int)TordeMex.PreferenceType.Accounting }).PreferenceValues;
            prefs.Single(p => p.PreferenceDescription == "AccountingPackage").Value = package;
            prefs.Single(p => p.PreferenceDescription == "AccountingValues").Value = file;
            Assert.True(Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest { PreferenceValues = prefs }).Success);
            return file;
        }

        // Chooses a package on the file given as the user does: Tools > Preferences, the group's page, Setup Wizard.
        internal static void ChooseInWizard<TPage>(string package, string fileBox, string file) where TPage : Control
        {
            var prefs = SupplierPluginTests.Open<PreferenceForm>(() => TestClient.Click(TestClient.RibbonButton("Preferences")));
            // The page of type TPage sits on a TabPage inside a TabControl, so the parent's parent
            // selects it before the wizard button is pressed.
            var page = SupplierPluginTests.Find<TPage>(prefs);
            ((TabControl)page.Parent.Parent).SelectedTab = (TabPage)page.Parent;
            // The handler steps the wizard in a fixed order: Next, pick the package, Next, type
            // the file path, then Next twice to finish.
            using (new Dialogs(d =>
            {
                Action next = () => ((Button)d.Controls.Find("btnNext", true).Single()).PerformClick();
                next();
                ((ListBox)d.Controls.Find("lstPackage", true).Single()).SelectedItem = package;
                next();
                d.Controls.Find(fileBox, true).Single().Text = file;
                next();
                next();
            }))
                ((Button)page.Controls.Find("btnSetupWizard", true).Single()).PerformClick();
            // The wizard must copy the chosen file back into the page's own box.
            Assert.Equal(file, page.Controls.Find(fileBox, true).Single().Text);
            prefs.Close();
        }

        static RibbonButton Button(string text)
        {
            // Requires exactly one ribbon panel titled Accounting across all tabs, and one button
            // with this text in it.
            return TestClient.Show().RibbonBar.Tabs.SelectMany(t => t.Panels).Single(p => p.Title == "Accounting").Items.OfType<RibbonButton>().Single(b => b.Text == text);
        }

        static Customer AddCustomer(string code, string name = null)
        {
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerCode = code;
            customer.CustomerName = name ?? "Ledger Motors " + code;
            // Takes the first payment term the service returns, so at least one must exist.
            customer.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            return customer;
        }

        static Supplier AddSupplier(string code, string name = null)
        {
            var supplier = Supplier.CreateNew();
            supplier.SupplierCode = code;
            supplier.CompanyName = name ?? "Ledger Parts " + code;
            Assert.True(Agent.AccountPayableService.AddSupplier(new AddSupplierRequest { Suppliers = new[] { supplier } }).Success);
            return supplier;
        }

        static string Code()
        {
            // Eight hex digits of a new Guid, so each call gives a different code and repeated
            // runs don't clash.
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        // Ticks the listed records of the option whose Id is given, exports them and answers the progress window
        // (doing what is given while it runs) and its questions with Yes; returns the texts of the windows seen.
        static List<string> Export(int option, string done, ICollection<Guid> ids, Action<Form> whileRunning = null)
        {
            var form = SupplierPluginTests.Open<frmExport>(() => TestClient.Click(Button("Export")));
            // The tests use option 1 for customers, 2 for invoices, 3 for suppliers and 4 for
            // supplier invoices, each with its own completed caption.
            form.SelectedExportOption = option;
            // The grid may fill after this click returns. WaitFor polls until every requested Id
            // is listed, and the rows function is re-run on each poll.
            SupplierPluginTests.Find<Button>(SupplierPluginTests.Find<FieldControl>(form.Container)).PerformClick();
            var grid = SupplierPluginTests.Find<DataGridView>(form.Container);
            Func<DataGridViewRow[]> rows = () => grid.Rows.Cast<DataGridViewRow>().Where(r => ids.Contains(((DataTransferObject)r.DataBoundItem).Id)).ToArray();
            Dialogs.WaitFor(() => rows().Length == ids.Count);
            foreach (var row in rows())
                row.Cells["Tick"].Value = true;
            // Any window other than the progress window is a question and gets Yes. The progress
            // window runs the optional action, is awaited until its caption reads done, then is
            // closed with OK.
            using (var dialogs = new Dialogs(d =>
            {
                if (!(d is frmExportImportAction))
                {
                    Dialogs.Close(d, DialogResult.Yes);
                    return;
                }
                whileRunning?.Invoke(d);
                Dialogs.WaitFor(() => d.Text == done);
                Dialogs.Close(d, DialogResult.OK);
            }))
            {
                form.CommitButton.PerformClick();
                form.Close();
                // Seen is read after the form closes, so it covers every window the export raised.
                return dialogs.Seen;
            }
        }

        static void Import(int option, string done)
        {
            var form = SupplierPluginTests.Open<frmImport>(() => TestClient.Click(Button("Import")));
            form.SelectedImportOption = option;
            // No question is expected during an import, so every window is treated as the progress
            // window.
            using (new Dialogs(d =>
            {
                Dialogs.WaitFor(() => d.Text == done);
                Dialogs.Close(d, DialogResult.OK);
            }))
                form.CommitButton.PerformClick();
            form.Close();
        }

        [Fact]
        public void ExportTwoInvoices_ExportsTheirCustomersFirst_AndMarksTheInvoicesExported()
        {
            // Clearing the package makes the wizard, not UseLedger, choose the local ledger on a
            // fresh temp file.
            UseLedger(package: "");
            var ledger = Path.GetTempFileName();
            ChooseInWizard<AccountingPreferenceControl>("LocalLedger", "txtLedgerFile", ledger);
            var invoices = new[] { AddCustomer("A" + Code()), AddCustomer("B" + Code()) }.Select(customer =>
            {
                var invoice = Invoice.CreateNew(TordeMex.InvoiceType.Invoice);
                invoice.InvoiceNumber = "<<Generated>>";
                invoice.CustomerId = invoice.InvoiceTo = customer.Id;
                invoice.InvoiceDate = invoice.DueDate = DateTime.Today;
                invoice.PaymentTermId = customer.PaymentTermId.Value;
                Assert.True(Agent.AccountReceivableService.AddInvoice(new AddInvoiceRequest { Invoice = invoice }).Success);
                return invoice;
            }).ToList();

            // Only the two invoices are ticked, so any customer in the ledger got there through
            // its invoice.
            Export(2, "Export Invoice completed", invoices.Select(i => i.Id).ToList());

            var held = JObject.Parse(File.ReadAllText(ledger));
            var saved = Agent.AccountReceivableService.FindInvoice(new FindInvoiceRequest { InvoiceIds = invoices.Select(i => i.Id).ToArray() }).Invoices;
            Assert.All(saved, i => Assert.NotNull(i.ExportedDate));
            var customers = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerIds = saved.Select(i => i.CustomerId).ToArray() }).Customers;
            // Customers are compared in file order against sorted references, so they must be
            // written in that order; invoice references are compared only as sets.
            Assert.Equal(customers.Select(c => c.AccountingReference).OrderBy(r => r), held["Customers"].Select(a => (string)a["Reference"]));
            Assert.Equal(customers.Select(c => c.AccountingReference).OrderBy(r => r), held["Invoices"].Select(e => (string)e["AccountReference"]).OrderBy(r => r));
        }

        [Fact]
        public void ExportSuppliers_AndSupplierInvoices_AreHeldByThePackage()
        {
            var ledger = UseLedger();
            var supplier = AddSupplier("S" + Code());
            Export(3, "Export Supplier completed", new[] { supplier.Id });
            Assert.Equal("LL00001", Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierIds = new[] { supplier.Id } }).Suppliers.Single().AccountingReference);

            var other = AddSupplier("T" + Code());
            var bill = SupplierInvoice.CreateNew();
            bill.SupplierInvoiceNumber = "B" + Code();
            bill.SupplierId = other.Id;
            bill.SupplierInvoiceDate = bill.SupplierInvoiceDueDate = bill.PromisedDate = DateTime.Today;
            bill.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            Assert.True(Agent.AccountPayableService.AddSupplierInvoice(new AddSupplierInvoiceRequest { SupplierInvoice = bill }).Success);
            // The second supplier was never exported itself; exporting its bill adds it as
            // LL00002, the reference the bill carries.
            Export(4, "Export SupplierInvoice completed", new[] { bill.Id });

            var held = JObject.Parse(File.ReadAllText(ledger));
            // Suppliers are kept in export order: the first one, then the one brought in by the
            // bill.
            Assert.Equal(new[] { supplier.CompanyName, other.CompanyName }, held["Suppliers"].Select(a => (string)a["Name"]));
            Assert.Equal("LL00002", (string)held["SupplierInvoices"].Single()["AccountReference"]);
            Assert.NotNull(Agent.AccountPayableService.FindSupplierInvoice(new FindSupplierInvoiceRequest { SupplierInvoiceIds = new[] { bill.Id } }).SupplierInvoices.Single().ExportedDate);
        }

        [Fact]
        public void ImportCustomersAndSuppliers_UpdatesThoseFoundByCodeNameOrReference_AndAddsTheRest()
        {
            TestClient.Show();
            var byCode = AddCustomer("C" + Code());
            var byName = AddCustomer("D" + Code());
            var byReference = AddCustomer("F" + Code());
            // Giving the third customer a reference lets the ledger entry with that Reference
            // match it, though the entry's code and name differ.
            byReference.AccountingReference = "R" + Code();
            Assert.True(Agent.AccountReceivableService.UpdateCustomer(new UpdateCustomerRequest { Customers = new[] { byReference } }).Success);
            var supplier = AddSupplier("E" + Code());
            var newName = "New Motors " + Code();
            // Each entry matches a different way: L1 by code, L2 by name with a new code, the
            // third by reference with a new code and name, and L4 by nothing, so it is added. The
            // supplier matches by code.
            UseLedger(new
            {
                Customers = new[]
                {
                    new { Reference = "L1", Code = byCode.CustomerCode, Name = "Renamed " + byCode.CustomerName },
                    new { Reference = "L2", Code = "M" + Code(), Name = byName.CustomerName },
                    new { Reference = byReference.AccountingReference, Code = "P" + Code(), Name = "Renamed " + byReference.CustomerName },
                    new { Reference = "L4", Code = "N" + Code(), Name = newName }
                },
                Suppliers = new[] { new { Reference = "L5", Code = supplier.SupplierCode, Name = "Renamed " + supplier.CompanyName } }
            });

            Import(1, "Import Client completed");
            Import(2, "Import Supplier completed");

            Func<Guid, Customer> customer = id => Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerId = id }).Customers.Single();
            Assert.Equal(new[] { "Renamed " + byCode.CustomerName, "L1" }, new[] { customer(byCode.Id).CustomerName, customer(byCode.Id).AccountingReference });
            Assert.Equal("L2", customer(byName.Id).AccountingReference);
            Assert.Equal("Renamed " + byReference.CustomerName, customer(byReference.Id).CustomerName);
            Assert.Single(Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest { CustomerName = newName }).Customers);
            Assert.Equal("L5", Agent.AccountPayableService.FindSupplier(new FindSupplierRequest { SupplierIds = new[] { supplier.Id } }).Suppliers.Single().AccountingReference);
        }

        [Fact]
        public void Export_WithNoPackageChosen_WarnsThatItHasNotBeenSetUp()
        {
            UseLedger(package: "");
            // Every window is closed with OK and its text recorded; the warning must be the only
            // window raised while the export form opens.
            using (var dialogs = new Dialogs(d => Dialogs.Close(d, DialogResult.OK)))
            {
                SupplierPluginTests.Open<frmExport>(() => TestClient.Click(Button("Export"))).Close();
                Assert.Contains("Accounting package has not been setup", dialogs.Seen.Single());
            }
        }

        [Fact]
        public void CancelExport_AfterConfirming_StopsIt()
        {
            var ledger = UseLedger();
            // The range check below needs the export stopped before all hundred customers reach
            // the ledger.
            var customers = Enumerable.Range(0, 100).Select(i => (Customer)Customer.CreateNew()).ToArray();
            foreach (var c in customers) c.CustomerName = "Cancel Motors " + Code();
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = customers }).Success);

            // Cancel is pressed as soon as the progress window appears; Export's handler answers
            // the confirmation it raises with Yes.
            var seen = Export(1, "Export Client completed", customers.Select(c => c.Id).ToList(), d => ((IButtonControl)d.Controls.Find("btnCancel", true).Single()).PerformClick());

            Assert.Contains(seen, t => t.Contains("Are you sure you want to cancel this action?"));
            // Anywhere from none to 99 of the 100 customers may be held, as long as the export did
            // not finish.
            Assert.InRange(JObject.Parse(File.ReadAllText(ledger))["Customers"].Count(), 0, 99);
        }
    }
}
