/*
 * Offers static user actions on receivable documents: linking an invoice to a customer, and
 * duplicating an invoice, quote or work order. Each action returns silently on an empty id, asks
 * the user to confirm, and then calls the account receivable service through Agent. If the service
 * reports failure, its message is shown as a warning and the action stops. On success an observer
 * event announces the change. The duplicate actions then open the new copy in the matching manager
 * while the application is marked busy. No state is kept between calls.
 */
#region

using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.CustomerVehicle.Forms;

#endregion



namespace Qualetec.Windows.Presenter
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    public class CommonActionHelper
    {
        /// <summary>
        /// Links an invoice to a customer in two user steps: a confirmation prompt, then a customer
        /// and vehicle picker. The service request carries the customer and vehicle ids taken from
        /// the picker.
        /// </summary>
        public static void LinkInvoiceToCustomer(Guid invoiceId)
        {
            // An empty id ends the action before any prompt, so nothing is shown to the user.
            if (invoiceId == Guid.Empty)
            {
                return;
            }

            // Only an explicit No aborts. Any other dialog result falls through and continues the
            // action.
            if (ApplicationManager.MessageShowYesNo("Are you sure you want to link this invoice to a customer?", "Link to customer") ==
                DialogResult.No)
            {
                return;
            }

            // The using block keeps the form alive until after the request, so CustomerVehicle is
            // still readable when it is used below. The form is then disposed.
            using (CustomerVehicleForm customerVehicleListForm = new CustomerVehicleForm())
            {
                customerVehicleListForm.PrepareView();
                // Cancelling the picker or closing it without OK ends the action without calling
                // the service.
                if (customerVehicleListForm.ShowDialog() == DialogResult.OK)
                {
                    var response = Agent.AccountReceivableService.LinkInvoiceToCustomer(new LinkInvoiceToCustomerRequest()
                        {InvoiceId = invoiceId, CustomerId = customerVehicleListForm.CustomerVehicle.CustomerId, VehicleId = customerVehicleListForm.CustomerVehicle.VehicleId});
                    // On failure, no event is published, so subscribers never hear of a link that
                    // did not happen.
                    if (!response.Success)
                    {
                        ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                        return;
                    }

                    // The event carries a new Invoice with only Id set, not an invoice returned by
                    // the service. Subscribers should rely on the id alone.
                    ObserverHelper.GetEvent<InvoiceLinkedToCustomerEvent>().
                        Publish(new InvoiceLinkedToCustomerEventArgs(new DorlaBex.Service.Common.DTO.Invoice() {Id = invoiceId}));
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and asks the service for a copy of the invoice. It then announces
        /// the copy and opens it for editing through the invoice manager.
        /// </summary>
        public static void DuplicateInvoice(Guid invoiceId)
        {
            if (invoiceId == Guid.Empty)
            {
                return;
            }

            if (ApplicationManager.MessageShowYesNo("Are you sure you want to duplicate this invoice?", "Duplicate invoice") ==
                DialogResult.No)
            {
                return;
            }

            var response = Agent.AccountReceivableService.DuplicateInvoice(new DuplicateInvoiceRequest()
                {InvoiceId = invoiceId});
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                return;
            }

            // The copy is published as a one-element array with RecordState.New before the editor
            // opens. Listeners therefore see the new record even if opening the editor throws.
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Invoice>>().Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Invoice>(new DorlaBex.Service.Common.DTO.Invoice[] { response.Invoice },
                RecordState.New));

            try
            {
                ApplicationManager.ApplicationBusy(true);
                // IsCashSalesInvoice is true only when the copy's CustomerId equals the session's
                // cash-sales customer id. For any other customer it is false.
                ApplicationManager.Manager<IInvoiceManager>().Execute(new EditCommand(new InvoiceCommandInfo()
                    {
                        UniqueId = response.Invoice.Id,
                        IsCashSalesInvoice = response.Invoice.CustomerId == ApplicationSession.CashSalesCustomerId
                    }));
            }
            finally
            {
                // Runs in finally, so the busy state is cleared even when Execute throws.
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Follows the same steps as DuplicateInvoice for quotes. The only difference is that the
        /// edit command carries just the new quote's id.
        /// </summary>
        public static void DuplicateQuote(Guid quoteId)
        {
            if (quoteId == Guid.Empty)
            {
                return;
            }

            if (ApplicationManager.MessageShowYesNo("Are you sure you want to duplicate this quote?", "Duplicate quote") ==
                DialogResult.No)
            {
                return;
            }

            var response = Agent.AccountReceivableService.DuplicateQuote(new DuplicateQuoteRequest() { QuoteId = quoteId });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                return;
            }

            // Published before the editor opens, as in DuplicateInvoice, so the new quote is
            // announced whatever the edit does.
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Quote>>().Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Quote>(new DorlaBex.Service.Common.DTO.Quote[] { response.Quote },
                RecordState.New));

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IQuoteManager>().Execute(new EditCommand(new QuoteCommandInfo()
                {
                    UniqueId = response.Quote.Id
                }));
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Follows the same steps as DuplicateQuote for work orders, using the work order manager
        /// to open the copy.
        /// </summary>
        public static void DuplicateWorkOrder(Guid workOrderId)
        {
            if (workOrderId == Guid.Empty)
            {
                return;
            }

            if (ApplicationManager.MessageShowYesNo("Are you sure you want to duplicate this work order?", "Duplicate work order") ==
                DialogResult.No)
            {
                return;
            }

            var response = Agent.AccountReceivableService.DuplicateWorkOrder(new DuplicateWorkOrderRequest() { WorkOrderId = workOrderId });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
                return;
            }

            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrder>>().Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.WorkOrder>(new DorlaBex.Service.Common.DTO.WorkOrder[] { response.WorkOrder },
                RecordState.New));

            try
            {
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IWorkOrderManager>().Execute(new EditCommand(new WorkOrderCommandInfo()
                {
                    UniqueId = response.WorkOrder.Id
                }));
            }
            finally
            {
                // Clears the busy flag set above on every exit from the try block, including
                // exceptions.
                ApplicationManager.ApplicationBusy(false);
            }
        }
    }
}
