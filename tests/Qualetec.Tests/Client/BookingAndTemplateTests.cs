/*
 * Checks the booking diary and the quote template screens of the running client against records
 * made through the services. The first test adds a work order two days ahead and finds it under
 * that day in the diary's day and job grids. The second builds a quote template through its form
 * and gives it line items. It then creates a quote from the template for a customer and vehicle
 * picked in a window a Dialogs handler answers, and checks the quote the service holds.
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
using Qualetec.Windows.Presentation.Booking.Controls;
using Qualetec.Windows.Presentation.Booking.Forms;
using Qualetec.Windows.Presentation.CustomerVehicle.Forms;
using Qualetec.Windows.Presentation.Quote.Forms;
using Qualetec.Windows.Presentation.Template.Forms;
using Qualetec.Windows.View.Template;
using Xunit;

namespace Qualetec.Tests.Client
{
    /// <summary>The booking diary and document templates.</summary>
    [SettleScreens]
    public class BookingAndTemplateTests
    {
        [Fact]
        public void Booking_OfAWorkOrder_IsListedUnderItsDayInTheDiary()
        {
            var customer = InvoiceTests.AddCustomer();
            var order = WorkOrder.CreateNew();
            order.WorkOrderNumber = "<<Generated>>";
            order.CustomerId = order.InvoiceTo = customer.Id;
            order.PaymentTermId = customer.PaymentTermId.Value;
            order.WorkOrderDate = DateTime.Today.AddDays(2);
            Assert.True(Agent.AccountReceivableService.AddWorkOrder(new AddWorkOrderRequest { WorkOrder = order }).Success);

            var form = InvoiceTests.Open<ManageBookingForm, IBookingManager>(new SearchCommand());
            var days = ((BookingDairyGrid)form.BookingDairyGrid).GridResult;
            // The diary lists eight days with today in row 0, so row 2 is today plus two, the work
            // order's date.
            Assert.Equal(8, days.Rows.Count);
            // CurrentCell can only be set to a visible cell, so the first visible one in the row
            // is used to select that day.
            days.CurrentCell = days.Rows[2].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            Assert.Equal(DateTime.Today.AddDays(2), form.BookingDairyGrid.SelectedBookingDairy.BookingDate);
            var jobs = ((BookingJobGrid)form.BookingJobGrid).GridResult.Rows.Cast<DataGridViewRow>().Select(r => (BookingJobSummary)r.DataBoundItem);
            Assert.Equal(customer.CustomerName, jobs.Single(j => j.Id == order.Id).CustomerName);
            form.Close();
        }

        [Fact]
        public void QuoteTemplate_AddedThroughItsScreen_MakesAQuoteForTheCustomerPicked()
        {
            var customer = InvoiceTests.AddCustomer();
            var manage = InvoiceTests.Open<ManageTemplateForm, ITemplateManager>(new SearchCommand());
            // TemplateType 1 opens a quote template form modelessly among the main window's MDI
            // children, so the last such child is the one just opened.
            ApplicationManager.Manager<ITemplateManager>().Execute(new AddCommand(SavingType.Save, FormModal.Modeless, new CommandTemplateInfo { TemplateType = 1 }));
            var form = TestClient.MainWindow.MdiChildren.OfType<TemplateForm>().Last();
            var control = ((IQuoteTemplateView)form).TemplateControl;
            control.Description = "Full service " + customer.CustomerCode;
            control.Memo = "Oil, filters and plugs";
            form.Save();
            var template = Agent.AccountReceivableService.FindQuoteTemplate(new FindQuoteTemplateRequest { QuoteDescription = control.Description }).QuoteTemplates.Single();
            Assert.Equal("Oil, filters and plugs", template.Memo);
            // The line items are tied to the template by ActionId and the QuoteTemplate type; the
            // quote made from it must carry copies, as checked below.
            Assert.True(Agent.LineItemService.AddLineItem(new AddLineItemRequest { LineItems = new[] { "Labour", "Oil filter" }.Select(text =>
            {
                var line = LineItem.CreateNew();
                line.ActionId = template.Id;
                line.LineItemType = (int)TordeMex.LineItemType.QuoteTemplate;
                line.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;
                line.ProductDescription = text;
                line.Quantity = 1;
                line.UnitSell = 50m;
                line.TaxType = (int)TordeMex.TaxType.Taxable;
                return line;
            }).ToArray() }).Success);
            var vehicle = Vehicle.CreateNew();
            vehicle.ClientId = customer.Id;
            // Characters 1 to 3 of the customer code give a short registration, so the code must
            // be at least four characters long.
            vehicle.RegistrationNo = "TPL" + customer.CustomerCode.Substring(1, 3);
            Assert.True(Agent.AccountReceivableService.AddVehicle(new AddVehicleRequest { Vehicles = new[] { vehicle }, Make = "Toyota", Model = "Corolla" }).Success);

            // Windows other than the picker are closed with OK. The picker is committed once while
            // empty, which raises the refusal message, and again once the customer and vehicle are
            // filled in.
            using (var d = new Dialogs(f =>
            {
                var pick = f as CustomerVehicleForm;
                if (pick == null)
                    Dialogs.Close(f, DialogResult.OK);
                else
                {
                    pick.NotifyCommit();   // refused: no customer picked yet
                    pick.CustomerVehicle.CustomerId = customer.Id;
                    pick.CustomerVehicle.VehicleId = vehicle.Id;
                    pick.NotifyCommit();
                }
            }))
            {
                manage.QuoteTemplateGrid.CurrentRow = template.Id;
                InvoiceTests.Press(manage, "Create &quote");
                // The second window seen is the refusal raised by the empty commit.
                Assert.Contains("Please select a customer.", d.Seen[1]);
            }
            // The customer is new, so Single means exactly one quote was made from the template.
            var quote = Agent.AccountReceivableService.FindQuoteSummary(new FindQuoteSummaryRequest { CustomerId = customer.Id }).Quotes.Single();
            Assert.Equal(new object[] { vehicle.Id, "Oil, filters and plugs" }, Agent.AccountReceivableService.FindQuote(new FindQuoteRequest { QuoteId = quote.Id }).Quotes.Select(q => new object[] { q.VehicleId, q.Memo }).Single());
            Assert.Equal(new[] { "Labour", "Oil filter" }, Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = quote.Id }).LineItems.Select(l => l.ProductDescription).OrderBy(t => t));
            // The new quote opens as an MDI child; it is settled and every child is closed so
            // later tests start with none open.
            InvoiceTests.Settle(TestClient.MainWindow.MdiChildren.OfType<QuoteForm>().Last());
            foreach (var child in TestClient.MainWindow.MdiChildren) child.Close();
        }
    }
}
