/*
 * Checks what the Core plug-in adds to the running client. Licence-gated ribbon buttons must be
 * missing, and the customer, supplier, role, employee, product and company forms must carry the
 * expected tab pages. Open runs an action and returns the one MDI child it added, which the tests
 * then search by control name. Records the customer form lists are made through the services
 * before it opens.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Manager.Contracts;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>The Core plug-in (007): its licence-gated ribbon buttons and the tabs it adds to the record forms.</summary>
    [SettleScreens]
    public class CorePluginTests
    {
        static Form Open(Action open)
        {
            // Children already open are remembered, so the new one is found by difference; Single
            // throws if the action opened more than one.
            var before = TestClient.MainWindow.MdiChildren.ToList();
            open();
            Dialogs.WaitFor(() => TestClient.MainWindow.MdiChildren.Except(before).Any());
            return TestClient.MainWindow.MdiChildren.Except(before).Single();
        }

        [Fact]
        public void LicenceGatedButtons_AreNotAdded()
        {
            var main = TestClient.Show();
            // Items from every panel of every tab are gathered, so a gated button counts as
            // missing only if it is on none of them.
            var buttons = main.RibbonBar.Tabs.SelectMany(t => t.Panels).SelectMany(p => p.Items).Select(b => b.Text).ToList();
            Assert.DoesNotContain("Bookings", buttons);
            Assert.DoesNotContain("GST Return", buttons);
        }

        [Fact]
        public void EditCustomer_PluginTabs_ShowTheCustomersVehiclesAndQuotes()
        {
            TestClient.Show();
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerName = "Tab Motors " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            var vehicle = Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            vehicle.RegistrationNo = "TAB1";
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle }, Make = "Toyota", Model = "Corolla" }).Success);
            var quote = Quote.CreateNew();
            quote.QuoteNumber = "<<Generated>>";
            quote.CustomerId = quote.QuoteTo = customer.Id;
            quote.VehicleId = vehicle.Id;
            quote.QuoteDate = quote.ExpiryDate = quote.DeliveryDate = DateTime.Today;
            quote.PaymentTermId = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()).PaymentTerms.First().Id;
            var added = Agent.AccountReceivableService.AddQuote(new AddQuoteRequest { Quote = quote });
            Assert.True(added.Success, added.Message);

            var form = Open(() => ApplicationManager.Manager<ICustomerManager>().Execute(new EditCommand(new CustomerCommandInfo { UniqueId = customer.Id })));
            var tabs = (TabControl)form.Controls.Find("tabCustomer", true).Single();
            // Only pages whose names start with tp are compared, in tab order.
            Assert.Equal(new[] { "tpContacts", "tpVehicle", "tpNotes", "tpCustomerQuote", "tpCustomerWorkorder", "tpCustomerInvoice", "tpHistory" },
                tabs.TabPages.Cast<TabPage>().Select(p => p.Name).Where(n => n.StartsWith("tp")).ToArray());
            foreach (var page in new[] { "tpVehicle", "tpCustomerQuote" })
            {
                tabs.SelectedTab = tabs.TabPages[page];
                // Each page holds its grid one level down, inside a child control. The test waits
                // until the customer's single vehicle or quote is listed.
                var rows = tabs.SelectedTab.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<DataGridView>()).Single();
                Dialogs.WaitFor(() => rows.Rows.Count == 1);
            }
            form.Close();
        }

        [Fact]
        public void AddRecord_OtherForms_GetTheirPluginTabs()
        {
            TestClient.Show();
            // Each entry pairs an action that opens a form with its TabControl's name and its
            // expected tp pages, space-separated in tab order.
            var expected = new (Action add, string tabs, string pages)[]
            {
                (() => ApplicationManager.Manager<ISupplierManager>().Execute(new AddCommand()), "tabSupplier", "tpContacts tpNotes tpHistory"),
                (() => ApplicationManager.Manager<IRoleManager>().Execute(new AddCommand()), "tabRole", "tpPrivilege"),
                (() => ApplicationManager.Manager<IEmployeeManager>().Execute(new AddCommand()), "tabEmployee", "tpLogin tpHistory"),
                (() => ApplicationManager.Manager<IProductManager>().Execute(new AddCommand()), "tabProduct", "tpHistory"),
                (() => TestClient.Click(TestClient.RibbonButton("Company")), "tabCompany", "tpHistory"),
            };
            var failed = new System.Collections.Generic.List<string>();
            // Windows raised while opening are closed with OK. A mismatch or exception is recorded
            // instead of ending the loop, so one run reports every failing form.
            using (new Dialogs(d => Dialogs.Close(d, DialogResult.OK)))
                foreach (var e in expected)
                    try
                    {
                        var form = Open(e.add);
                        var tabs = (TabControl)form.Controls.Find(e.tabs, true).Single();
                        var pages = string.Join(" ", tabs.TabPages.Cast<TabPage>().Select(p => p.Name).Where(n => n.StartsWith("tp")));
                        // Records the tab control's name with the pages actually found.
                        if (pages != e.pages) failed.Add(e.tabs + ": " + pages);
                        Dialogs.RunFor(1);
                        form.Close();
                    }
                    catch (Exception ex) { failed.Add(e.tabs + ": " + ex); }
            Assert.Empty(failed);
        }
    }
}
