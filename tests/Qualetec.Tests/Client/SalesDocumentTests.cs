using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using Qualetec.Windows;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Quote.Forms;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>Sales documents (issue FB): quotes, work orders, line items, bookings, duplicates and templates.</summary>
    [SettleScreens]
    public class SalesDocumentTests
    {
        static Customer AddCustomer()
        {
            TestClient.Show();
            var customer = (Customer)Customer.CreateNew();
            customer.CustomerCode = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
            customer.CustomerName = "Sales Motors " + customer.CustomerCode;
            Assert.True(Agent.AccountReceivableService.AddCustomer(new AddCustomerRequest { Customers = new[] { customer } }).Success);
            return customer;
        }

        static T Opened<T>() where T : Form
        {
            T form = null;
            Dialogs.WaitFor(() => (form = TestClient.MainWindow.MdiChildren.OfType<T>().LastOrDefault(f => f.Visible)) != null);
            return form;
        }

        static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T, Find(c, match) }).FirstOrDefault(c => c != null && match(c));
        }

        // The contact combos load on a pool thread and Invoke back: the test waits until none has bound for a second.
        static void Settle(Control control)
        {
            var binding = typeof(QualetecMultiColumnComboBox).GetField("_binding", BindingFlags.Instance | BindingFlags.NonPublic);
            var quiet = DateTime.Now.AddSeconds(1);
            Func<Control, bool> busy = null;
            busy = c => c is QualetecMultiColumnComboBox && (bool)binding.GetValue(c) || c.Controls.Cast<Control>().Any(busy);
            Dialogs.WaitFor(() => busy(control) ? (quiet = DateTime.Now.AddSeconds(1)) < DateTime.Now : DateTime.Now > quiet);
        }

        [Fact]
        public void Quote_AddedForACustomer_IsSaved_ButNotAcceptedWithoutLineItems()
        {
            var customer = AddCustomer();
            ApplicationManager.Manager<IQuoteManager>().Execute(new AddCommand(SavingType.SaveAndRemainOpen, FormModal.Normal, new QuoteCommandInfo { CustomerId = customer.Id }));
            var form = Opened<QuoteForm>();
            form.QuoteControl.Reference = "REF-8";
            form.QuoteControl.Memo = "Front brakes";
            form.Save();
            Settle(form);

            var quote = Agent.AccountReceivableService.FindQuote(new FindQuoteRequest { QuoteId = form.UniqueId }).Quotes.Single();
            Assert.Equal(new object[] { customer.Id, "REF-8", "Front brakes", 1 }, new object[] { quote.CustomerId, quote.Reference, quote.Memo, quote.StatusId });

            ApplicationManager.Manager<IQuoteManager>().Execute(new EditCommand(new QuoteCommandInfo { UniqueId = quote.Id }));
            using (var d = new Dialogs(f => Dialogs.Close(f, DialogResult.Yes)))
            {
                var accept = Find<Button>(Opened<QuoteForm>(), b => b.Text == "&Accept");
                Assert.True(accept.Enabled);
                accept.PerformClick();
                Settle(TestClient.MainWindow);
                Dialogs.WaitFor(() => d.Seen.Count == 2);
                Assert.Contains("Quote cannot be accepted without line item.", d.Seen[1]);
            }
            Assert.Equal(1, Agent.AccountReceivableService.FindQuote(new FindQuoteRequest { QuoteId = quote.Id }).Quotes.Single().StatusId);
            foreach (var child in TestClient.MainWindow.MdiChildren) child.Close();
            Settle(TestClient.MainWindow);
        }
    }
}
