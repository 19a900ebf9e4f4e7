/*
 * Drives a supplier invoice form by wiring view events to handlers. These handlers add, edit or
 * delete line items through the line item manager, resolve a typed work order number to a work
 * order summary, and recompute the due date when the payment term or invoice date changes. Derived
 * presenters load the invoice with GetSupplierInvoice and push it into the view with
 * InitializeSupplierInvoiceData. Before saving, ProcessDataTobeSaved copies view fields back into
 * the invoice and attaches the resolved work order id. The SupplierInvoice property and the cached
 * work order summary are state shared by all these handlers, and handlers hooked in
 * PreparePresenter are unhooked in Dispose.
 */
using System;
using System.Linq;
using TordeMex;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.SupplierInvoice;
using DTO = Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presenter.SupplierInvoice
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    /// <summary>
    /// Abstract base for supplier invoice presenters. Most handlers below read SupplierInvoice
    /// without a null check, so a subclass must assign it before the view can raise events.
    /// </summary>
    public abstract class SupplierInvoicePresenter : ModePresenter<ISupplierInvoiceView>
    {
        private SupplierInvoiceCommandInfo _commandInfo;
        /// <summary>
        /// Cached work order summary for the number shown in the view. It is null when no work
        /// order is linked, and its Id becomes the invoice's WorkOrderId on save.
        /// </summary>
        private WorkOrderSummary _currentWoRef;

        protected SupplierInvoicePresenter(ISupplierInvoiceView view, SupplierInvoiceCommandInfo commandInfo) : base(view)
        {
            _commandInfo = commandInfo;
        }

        protected SupplierInvoiceCommandInfo CommandInfo
        {
            get { return _commandInfo; }
        }
        /// <summary>
        /// The invoice being edited; it is the source for binding and the target of DataUpdate.
        /// </summary>
        protected DTO.SupplierInvoice SupplierInvoice { get; set; }

        protected WorkOrderSummary WorkOrder
        {
            get { return _currentWoRef; }
        }

        /// <summary>
        /// Handlers are hooked and defaults are set before the base preparation runs.
        /// </summary>
        public override void PreparePresenter()
        {
            AddEventHandlers();
            PrepareDefaultValues();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            SetTitle();
            base.InitializeData();
        }

        protected override void ProcessDataTobeSaved()
        {
            // DataUpdate copies view values into the DTO first, then the work order link is taken
            // from the cache. Clearing the work order number therefore nulls the cache and unlinks
            // the work order on the next save.
            View.SupplierInvoice.DataUpdate(SupplierInvoice);
            SupplierInvoice.WorkOrderId = WorkOrder != null ? WorkOrder.Id : (System.Guid?) null;
        }

        /// <summary>
        /// Returns false when the view is invalid or the save fails; OnSaved runs only after a
        /// successful auto save.
        /// </summary>
        protected virtual bool AutoSaved()
        {
            var result = false;
            if (View.IsValid())
            {
                result = SaveData(NotifyType.Auto);
                if (result)
                    OnSaved();
            }
            return result;
        }

        private void AddEventHandlers()
        {
            View.SupplierInvoice.GridActionClick += SupplierInvoice_GridActionClick;
            View.SupplierInvoice.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
            View.SupplierInvoice.PaymentTermChanged += InvoiceControl_PaymentTermChanged;
            // The invoice date shares the payment term handler because the due date depends on
            // both values.
            View.SupplierInvoice.InvoiceDateChanged += InvoiceControl_PaymentTermChanged;
            View.SupplierInvoice.WorkOrderNumberChanged += SupplierInvoice_WorkOrderNumberChanged;
        }

        /// <summary>
        /// Must mirror AddEventHandlers one for one, or a handler stays attached to the view after
        /// Dispose.
        /// </summary>
        private void RemoveEventHandlers()
        {
            View.SupplierInvoice.GridActionClick -= SupplierInvoice_GridActionClick;
            View.SupplierInvoice.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
            View.SupplierInvoice.PaymentTermChanged -= InvoiceControl_PaymentTermChanged;
            View.SupplierInvoice.InvoiceDateChanged -= InvoiceControl_PaymentTermChanged;
            View.SupplierInvoice.WorkOrderNumberChanged -= SupplierInvoice_WorkOrderNumberChanged;
        }

        /// <summary>
        /// Only Add, Edit and Delete are handled; any other button type throws
        /// NotImplementedException.
        /// </summary>
        private void SupplierInvoice_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAddLineItem();
                    break;
                case ButtonType.Edit:
                    OnEditLineItem();
                    break;
                case ButtonType.Delete:
                    OnDeleteLineItem();
                    break;
                default:
                    throw new NotImplementedException(""); 
            }
        }

        /// <summary>
        /// In create mode the invoice is auto-saved first so its Id can be passed as the line
        /// item's ActionId. If that save fails, no line item dialog opens.
        /// </summary>
        private void OnAddLineItem()
        {
            var proceed = true;
            if (View.FormMode == FormMode.CreateMode)
            {
                proceed = AutoSaved();
            }

            if (proceed)
            {
                var command = new AddCommand(SavingType.Manual, FormModal.Modal, new LineItemCommandInfo
                {
                    ActionId = SupplierInvoice.Id,
                    LineItemType = LineItemType.SupplierInvoice,
                    DefaultSupplierId = SupplierInvoice.SupplierId
                });
                ApplicationManager.Manager<ILineItemManager>().Execute(command);
            }
        }

        /// <summary>
        /// Opens a text heading line item. It uses the same auto save gate as OnAddLineItem and
        /// places the heading next to the selected line item, if there is one.
        /// </summary>
        private void LineItemsControl_AddTextHeading(object sender, EventArgs e)
        {
            var proceed = true;
            if (View.FormMode == FormMode.CreateMode)
            {
                proceed = AutoSaved();
            }

            if (proceed)
            {
                var command = new AddCommand(SavingType.Text, FormModal.Modal, new LineItemCommandInfo
                {
                    ActionId = SupplierInvoice.Id,
                    LineItemType = LineItemType.SupplierInvoice,
                    LineItemSubType = LineItemSubType.TextHeader,
                    AdjuscentRecordId = GetAdjuscentId()
                });
                ApplicationManager.Manager<ILineItemManager>().Execute(command);
            }
        }

        private void InvoiceControl_PaymentTermChanged(object sender, EventArgs e)
        {
            CalculateInvoiceDueDate();
        }

        private void SupplierInvoice_WorkOrderNumberChanged(object sender, EventArgs e)
        {
            SetupWorkOrder();
        }

        /// <summary>
        /// Blank input clears the cache. If the typed number matches the cached one ignoring case,
        /// for example "wo-12" against "WO-12", there is no lookup. Otherwise the first match from
        /// the service is cached. With no match the user is warned and the field is emptied; with a
        /// match the field is rewritten to the stored spelling of the number.
        /// </summary>
        private void SetupWorkOrder()
        {
            if (!string.IsNullOrWhiteSpace(View.SupplierInvoice.WorkOrderNumber))
            {
                if (
                    _currentWoRef == null ||
                    !_currentWoRef.WorkOrderNumber.Equals(View.SupplierInvoice.WorkOrderNumber, StringComparison.InvariantCultureIgnoreCase))
                {
                    _currentWoRef =
                        Agent.AccountReceivableService.FindWorkOrderSummary(new FindWorkOrderSummaryRequest
                        {
                            WorkOrderNumber = View.SupplierInvoice.WorkOrderNumber
                        }).WorkOrders.FirstOrDefault();

                    if (_currentWoRef == null)
                    {
                        ApplicationManager.MessageShowWarning("There is no matching work order found.", "Supplier Invoice");
                        // The cache is already null at this point because the lookup found
                        // nothing, so the earlier work order link is dropped.
                        View.SupplierInvoice.WorkOrderNumber = "";
                    }
                    else
                    {
                        View.SupplierInvoice.WorkOrderNumber = _currentWoRef.WorkOrderNumber;
                    }
                }
            }
            else
            {
                _currentWoRef = null;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected, so the heading then carries no adjacent record.
        /// </summary>
        private Guid? GetAdjuscentId()
        {
            var lineItemSelected = View.SupplierInvoice.LineItemsControl.SelectedLineItem;
            if (lineItemSelected != null)
                return lineItemSelected.Id;

            return null;
        }

        private void OnEditLineItem()
        {
            // Line items of an invoice that is fully paid or cleared cannot be edited, and the
            // click is ignored without a message.
            if (SupplierInvoice.StatusId == (int)DocumentStatusType.FullAmountPaid || SupplierInvoice.StatusId == (int)DocumentStatusType.Cleared)
                return;

            var lineItemSelected = View.SupplierInvoice.LineItemsControl.SelectedLineItem;
            if (lineItemSelected == null)
                return;

            // The sub type is cast from the stored integer so the manager gets the selected line
            // item's kind.
            var commandInfo = new LineItemCommandInfo()
                                {
                                    UniqueId = lineItemSelected.Id,
                                    LineItemType = LineItemType.SupplierInvoice,
                                    LineItemSubType = (LineItemSubType)lineItemSelected.LineItemSubType
                                };

            ApplicationManager.Manager<ILineItemManager>()
                .Execute(new EditCommand(commandInfo, FormModal.Modal, SavingType.Text));
        }

        private void OnDeleteLineItem()
        {
            var selected = View.SupplierInvoice.LineItemsControl.SelectedLineItem;
            if (selected != null)
            {
                // Deletion proceeds only after the user confirms with Yes.
                if (ApplicationManager.MessageShowYesNo("Are you sure you want to delete this record?", "Delete LineItem") ==
                    System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        // The busy flag is raised for the whole delete and cleared in the finally
                        // block, even if Execute throws.
                        ApplicationManager.ApplicationBusy(true);
                        ApplicationManager.Manager<ILineItemManager>()
                            .Execute(new DeleteCommand(selected.Id),
                                     new ExecuteService<Agent>(c =>
                                                                   {
                                                                       // The delegate performs the actual service call for
                                                                       // this one line item id.
                                                                       var deleteLineItemresponse =
                                                                           Agent.LineItemService.DeleteLineItem(
                                                                               new DeleteLineItemRequest
                                                                                   {
                                                                                       LineItemIds = new[] { selected.Id }
                                                                                   });
                                                                       if (deleteLineItemresponse.Success)
                                                                       {
                                    // On success, a Deleted change is published so any subscriber
                                    // to line item changes can react; on failure, the service
                                    // message is shown instead.
                                    ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(new[] { selected }, RecordState.Deleted));
                                }
                                                                       else
                                                                           ApplicationManager.MessageShowWarning(deleteLineItemresponse.Message,
                                                                                                                 "Unable to delete LineItem");
                                                                   }));
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
                }
            }
        }

        /// <summary>
        /// An empty payment term id leaves the due date untouched. Otherwise the term is fetched,
        /// and the due date is derived from the view's invoice date, the term's DueId read as a
        /// PaymentTermType, and its DaysDue. A failed lookup shows a warning and keeps the old due
        /// date.
        /// </summary>
        private void CalculateInvoiceDueDate()
        {
            var id = View.SupplierInvoice.PaymentTermId;
            if (!id.Equals(Guid.Empty))
            {
                var result = Agent.AccountReceivableService.FindPaymentTerm(new FindPaymentTermRequest()
                {
                    Id = id,
                });

                if (result.Success)
                {
                    var paymentTerm = result.PaymentTerms.FirstOrDefault();
                    View.SupplierInvoice.SupplierInvoiceDueDate =
                       Helper.CalculateDueDate(View.SupplierInvoice.SupplierInvoiceDate,
                       (PaymentTermType)paymentTerm.DueId, paymentTerm.DaysDue);
                }
                else
                    ApplicationManager.MessageShowWarning(result.Message, "Qualetec workshop");
            }
        }

        private void PrepareDefaultValues()
        {
            DisplayCreditNote();
            // Direct cash is detected from either the command info or an already loaded invoice.
            // Either source shows the receive payment option; otherwise credit notes are allowed
            // only outside create mode.
            if ((CommandInfo != null && CommandInfo.InvoiceType == InvoiceType.DirectCash) ||
                (SupplierInvoice != null && SupplierInvoice.InvoiceType == (int) InvoiceType.DirectCash))
            {
                View.DisplayReceivePayment = true;
            }
            else
            {
                View.AllowCreateCreditNote = (View.FormMode != FormMode.CreateMode);
                View.DisplayReceivePayment = false;
            }

            View.SupplierInvoice.LineItemsControl.IsCostLineItem = true;
            // Both dates start at now; a bound invoice or a payment term change can overwrite them
            // later.
            View.SupplierInvoice.SupplierInvoiceDate = DateTime.Now;
            View.SupplierInvoice.SupplierInvoiceDueDate = DateTime.Now;
            View.SupplierInvoice.LineItemsControl.DisplayReceive = false;

            // Company information is fetched on every preparation to set the tax type shown by the
            // view.
            var response = Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest());
            var companyInfo = response.CompanyInfo;
            View.SupplierInvoice.TaxType = companyInfo.TaxType;
        }

        /// <summary>
        /// Credit note creation is hidden in create mode and for direct cash, incomplete or
        /// partially paid invoices. It is shown otherwise, for example for a fully paid invoice.
        /// </summary>
        private void DisplayCreditNote()
        {
            if (View.FormMode == FormMode.CreateMode)
            {
                View.DisplayCreateCreditNote = false;
                return;
            }

            if (SupplierInvoice.InvoiceType == (int)InvoiceType.DirectCash || 
                SupplierInvoice.StatusId == (int) DocumentStatusType.Incomplete ||
                SupplierInvoice.StatusId == (int)DocumentStatusType.PartialPayment)
            {
                View.DisplayCreateCreditNote = false;
                return;
            }

            View.DisplayCreateCreditNote = true;
        }

        /// <summary>
        /// Looks the invoice up by the view's UniqueId. A failed response shows a warning, and the
        /// first invoice in the response, or null, is returned.
        /// </summary>
        protected DTO.SupplierInvoice GetSupplierInvoice()
        {
            var response = Agent.AccountPayableService.FindSupplierInvoice(new FindSupplierInvoiceRequest()
            {
                SupplierInvoiceId = View.UniqueId
            });

            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to get purchase order");

            return response.SupplierInvoices.FirstOrDefault();
        }

        protected void InitializeSupplierInvoiceData()
        {
            ((ISupplierInvoice)SupplierInvoice).DataBind(View.SupplierInvoice);
            // Receiving payment is allowed only for a direct cash invoice that is still incomplete
            // and not in edit mode. Paying is allowed while the invoice is incomplete or partially
            // paid.
            View.AllowReceivePayment = SupplierInvoice.InvoiceType == (int)InvoiceType.DirectCash &&
                                        SupplierInvoice.StatusId ==
                                        (int) DocumentStatusType.Incomplete && View.FormMode != FormMode.EditMode;
            View.AllowPayPurchaseInvoice = SupplierInvoice.StatusId == (int) DocumentStatusType.Incomplete ||
                                            SupplierInvoice.StatusId ==
                                            (int)DocumentStatusType.PartialPayment;
            View.SupplierInvoice.StatusId = SupplierInvoice.StatusId;
            // Totals and work order detail are filled after DataBind, so these explicit values
            // take effect last.
            InitializeSupplierInvoiceTotal();
            InitializeSupplierInvoiceWorkOrderDetail();
        }

        protected void InitializeSupplierInvoiceTotal()
        {
            View.SupplierInvoice.Subtotal = SupplierInvoice.Subtotal;
            View.SupplierInvoice.TaxTotal = SupplierInvoice.TaxTotal;
            // The total is derived rather than read; for example a subtotal of 100 and a tax total
            // of 15 show 115.
            View.SupplierInvoice.Total = SupplierInvoice.Subtotal + SupplierInvoice.TaxTotal;
        }

        private void InitializeSupplierInvoiceWorkOrderDetail()
        {
            // GetValueOrDefault turns a null WorkOrderId into Guid.Empty, so invoices without a
            // link skip the lookup.
            if (SupplierInvoice.WorkOrderId.GetValueOrDefault() != Guid.Empty)
            {
                var response = Agent.AccountReceivableService.FindWorkOrderSummary(new FindWorkOrderSummaryRequest
                {
                    WorkOrderIds = new[]{SupplierInvoice.WorkOrderId.Value}
                });
                if (response.Success)
                {
                    var wo = response.WorkOrders.FirstOrDefault();
                    View.SupplierInvoice.WorkOrderNumber = wo.WorkOrderNumber;
                    // Seeding the cache with the loaded work order means a later SetupWorkOrder
                    // call on the same number skips the service lookup.
                    _currentWoRef = wo;
                }
            }
        }

        /// <summary>
        /// Publishes the current invoice with the given state to subscribers of supplier invoice
        /// changes.
        /// </summary>
        protected void NotifyChanged(RecordState recordState)
        {
            ObserverHelper.GetEvent<RecordChangedEvent<DTO.SupplierInvoice>>().Publish(new RecordChangedEventArgs<DTO.SupplierInvoice>(new[] { SupplierInvoice }, recordState));
        }

        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing; the base Dispose is called in both cases.
            if (disposing)
            {
                RemoveEventHandlers();
                _commandInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}
