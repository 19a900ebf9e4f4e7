/*
 * Tests for the marketing plug-in. One test loads the plug-in assembly into a fresh Plugins
 * collection and expects no "Marketing" entry. The other two reach the sync form through OpenSync,
 * which sets the plug-in up once per process with a JSON list file holding list L1 and one
 * subscriber. Run then clicks export or import and reads L1's subscribers back from that file. The
 * list file is static and shared, so later tests read whatever earlier ones wrote to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Plugins.Marketing;
using Qualetec.Plugins.Marketing.Forms;
using Qualetec.Plugins.Marketing.Preference.Controls;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>The Marketing plug-in: licence-gated; behind the licence, customers synchronised to and imported from the LocalList package.</summary>
    [SettleScreens]
    public class MarketingPluginTests
    {
        /// <summary>
        /// Created once per test run and shared by every test in the class; OpenSync seeds it only
        /// on first use.
        /// </summary>
        static readonly string ListFile = Path.GetTempFileName();

        // Behind the licence: the group is set up as the loader does once validation passes, and LocalList is chosen on its preference page.
        static frmSync OpenSync()
        {
            TestClient.Show();
            // The key check makes seeding and the preference choice happen once per process, since
            // later calls find the plug-in already registered.
            if (!ApplicationManager.Plugins.ContainsKey("Marketing"))
            {
                // Keys and strings are written in a relaxed JSON form with unquoted names and
                // single quotes, which JArray.Parse in Run accepts.
                File.WriteAllText(ListFile, "[{Id:'L1',Name:'Newsletter',Subscribers:[{Email:'new.subscriber@example.com',Name:'New Subscriber'}]}]");
                TestClient.AddMarketing();
                AccountingPluginTests.ChooseInWizard<MarketingPreferenceControl>("LocalList", "txtListFile", ListFile);
            }
            return SupplierPluginTests.Open<frmSync>(() => TestClient.Click(TestClient.RibbonButton("Sync")));
        }

        // Clicks the button and waits for the package to finish; returns the list file's subscribers.
        static JToken[] Run(frmSync form, string button)
        {
            // Searches all nested controls; Single throws unless exactly one control carries that
            // name.
            var run = (Button)form.Controls.Find(button, true).Single();
            run.PerformClick();
            // The button's Enabled state is the only completion signal used here.
            Dialogs.WaitFor(() => run.Enabled);
            form.Close();
            // Single throws unless the file holds exactly one list with Id L1.
            return JArray.Parse(File.ReadAllText(ListFile)).Single(l => (string)l["Id"] == "L1")["Subscribers"].ToArray();
        }

        [Fact]
        public void Loader_WithTheLicenceRefused_LeavesMarketingOut()
        {
            TestClient.Show();
            // A new Plugins instance rather than ApplicationManager.Plugins, so a Marketing entry
            // registered by another test does not count.
            var plugins = new Windows.Plugins.Plugins();
            plugins.Load(typeof(MarketingPluginLoader).Assembly.Location);
            Assert.False(plugins.ContainsKey("Marketing"));
        }

        [Fact]
        public void Export_PutsTheCustomersThatAllowEmailOnTheChosenList()
        {
            // Six hex characters make the prefix unique, so the assertion ignores subscribers left
            // by earlier runs.
            var name = "Sync " + Guid.NewGuid().ToString("N").Substring(0, 6);
            foreach (var allow in new[] { true, false })
            {
                var customer = (Customer)Customer.CreateNew();
                customer.CustomerName = name + allow;
                customer.Email = name.Replace(" ", ".") + allow + "@example.com";
                customer.AllowEmail = allow;
                Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            }
            var subscribers = Run(OpenSync(), "btnExport");
            // Only the customer named with the "True" suffix may appear among this run's
            // subscribers.
            Assert.Equal(new[] { name + "True" }, subscribers.Select(s => (string)s["Name"]).Where(n => n.StartsWith(name)));
        }

        [Fact]
        public void Import_BringsTheListsOwnSubscribersBackAsCustomers()
        {
            var subscribers = Run(OpenSync(), "btnImport");
            // Single requires exactly one customer with the seeded e-mail address.
            var customer = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()).Customers.Single(c => c.Email == "new.subscriber@example.com");
            Assert.Equal("New Subscriber", customer.CustomerName);
            // Import must write the new customer's Id back onto the matching subscriber in the
            // list file.
            Assert.Equal(customer.Id, (Guid)subscribers.Single(s => (string)s["Email"] == customer.Email)["CustomerId"]);
        }
    }
}
