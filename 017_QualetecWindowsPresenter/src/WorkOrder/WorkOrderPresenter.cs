/*
 * Drives a work order form: it wires view events to handlers that call back-end services through
 * Agent, open other forms through ApplicationManager managers, and publish record-changed events
 * through ObserverHelper so other listeners can refresh. The WorkOrder property holds the record
 * that every handler shares, and this class reads it but never assigns it. InitializeWorkOrderData
 * pushes that record into the control, and ProcessDataTobeSaved copies control values back into it
 * before a save. PreparePresenter subscribes the handlers and seeds defaults before the base
 * preparation runs, and Dispose removes the same set of handlers. Actions that attach child
 * records to the work order first auto-save it when the form is in Add mode.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Qualetec.ComplextType;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Validation;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.WorkOrder;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Presenter.WorkOrder
{
    using ApplicationSession = Qualetec.Windows.Common.ApplicationSession;
    using Company = Qualetec.DorlaBex.Service.Common.DTO.Company;
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;
    /// <summary>
    /// Abstract base for work order presenters. It never assigns WorkOrder, so anything that calls
    /// these handlers needs WorkOrder set before they run.
    /// </summary>
    public abstract class WorkOrderPresenter : ModePresenter<IWorkOrderView>
    {
        /// <summary>
        /// Command info passed in at construction. It is only exposed through CommandInfo and is
        /// never reassigned.
        /// </summary>
        private WorkOrderCommandInfo commandInfo;

        /// <summary>
        /// Raised by OnWorkOrderConverted after a conversion to an invoice, carrying the converted
        /// work order's Id.
        /// </summary>
        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        protected WorkOrderPresenter(IWorkOrderView view, WorkOrderCommandInfo commandInfo)
            : base(view)
        {
            this.commandInfo = commandInfo;
        }

        #region Properties

        /// <summary>
        /// The work order being edited. Handlers read its Id, CustomerId and InvoiceTo when they
        /// build requests and commands.
        /// </summary>
        protected DorlaBex.Service.Common.DTO.WorkOrder WorkOrder { get; set; }


        protected WorkOrderCommandInfo CommandInfo
        {
            get { return this.commandInfo; }
        }

        /// <summary>
        /// Nullable flag that PrepareDefaultValues copies into the control as it stands, so null is
        /// passed through unchanged.
        /// </summary>
        protected bool? IncludeInActiveCustomer { get; set; }

        #endregion

        #region Override Functions

        /// <summary>
        /// Handlers are attached and defaults seeded before the base preparation runs, so the view
        /// is already wired and populated when it does.
        /// </summary>
        public override void PreparePresenter()
        {
            AddEventHandlers();
            PrepareDefaultValues();
            base.PreparePresenter();
        }

        /// <summary>
        /// The title is set before the base class initializes its data.
        /// </summary>
        protected override void InitializeData()
        {
            SetTitle();
            base.InitializeData();
        }

        /// <summary>
        /// Copies edited control values back into WorkOrder, the reverse of the DataBind call in
        /// InitializeWorkOrderData.
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            Utilities.DataUpdate<IWorkOrderControl, DorlaBex.Service.Common.DTO.WorkOrder>(View.WorkOrderControl, WorkOrder);
        }

        #endregion

        #region Data Functions

        /// <summary>
        /// Binds the record to the control, makes the customer the default invoice-to party and
        /// enables conversion only when two conditions hold. The status must not be 3 and the form
        /// must not be in View mode. For example, status 3 in Edit mode gives false, and status 1
        /// in Edit mode gives true.
        /// </summary>
        protected virtual void InitializeWorkOrderData()
        {
            Utilities.DataBind<IWorkOrder, IWorkOrderControl>(WorkOrder, View.WorkOrderControl);
            View.WorkOrderControl.DefaultInvoiceTo = WorkOrder.CustomerId;
            View.AllowConvertToInvoice = WorkOrder.StatusId != 3 && View.FormMode != global::FormMode.View;
            InitializeWorkOrderTotal();
        }

        /// <summary>
        /// Total is computed here, not read from the record. For example, a Subtotal of 100 and a
        /// TaxTotal of 15 show a Total of 115.
        /// </summary>
        protected void InitializeWorkOrderTotal()
        {
            View.WorkOrderControl.Subtotal = WorkOrder.Subtotal;
            View.WorkOrderControl.TaxTotal = WorkOrder.TaxTotal;
            View.WorkOrderControl.Total = WorkOrder.Subtotal + WorkOrder.TaxTotal;
        }

        /// <summary>
        /// Looks up the work order whose Id equals the view's UniqueId. A failed response shows a
        /// warning and execution continues. The result is the first work order in the response, or
        /// null when the list is empty.
        /// </summary>
        protected DorlaBex.Service.Common.DTO.WorkOrder GetWorkOrder()
        {
            FindWorkOrderResponse response = Agent.AccountReceivableService.FindWorkOrder(new FindWorkOrderRequest()
            {
                WorkOrderId = View.UniqueId
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, string.Format("Unable to loade {0}", "WorkOrder"));
            }

            return response.WorkOrders.FirstOrDefault();
        }

        /// <summary>
        /// Publishes a single-element change event for the current WorkOrder so that open lists of
        /// work orders can react.
        /// </summary>
        protected void NotifyChanged(RecordState recordState)
        {
            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.WorkOrder>>().
                Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.WorkOrder>(new[] { WorkOrder }, recordState));
        }

        /// <summary>
        /// Saves only when the view validates. An invalid view returns false without saving.
        /// OnSaved runs only after a successful save, and callers use the result to decide whether
        /// to open their child form.
        /// </summary>
        protected virtual bool AutoSaved()
        {
            bool success = false;

            if (View.IsValid())
            {
                success = SaveData(NotifyType.Edit);
                if (success)
                {
                    OnSaved();
                }
            }

            return success;
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// Every subscription here has a matching removal in RemoveEventHandlers. Keep the two
        /// lists in step, or a disposed presenter stays attached to the view.
        /// </summary>
        protected virtual void AddEventHandlers()
        {
            View.WorkOrderControl.GridActionClick += View_GridActionClick;
            View.WorkOrderControl.LineItemsControl.AddTextHeading += LineItemsControl_AddTextHeading;
            View.WorkOrderControl.InvoiceToChanged += WorkOrderControl_InvoiceToChanged;
            View.WorkOrderControl.MechanicActionClick += WorkOrderControl_MechanicActionClick;
            View.ConvertToInvoice += View_ConvertToInvoice;
            View.CreatePurchaseOrder += View_CreatePurchaseOrder;
            View.SendAsEmail += View_SendAsEmail;
            View.SendAsSMS += View_SendAsSMS;
        }

        /// <summary>
        /// Mirror of AddEventHandlers, called from Dispose.
        /// </summary>
        protected virtual void RemoveEventHandlers()
        {
            View.WorkOrderControl.GridActionClick -= View_GridActionClick;
            View.WorkOrderControl.LineItemsControl.AddTextHeading -= LineItemsControl_AddTextHeading;
            View.WorkOrderControl.InvoiceToChanged -= WorkOrderControl_InvoiceToChanged;
            View.WorkOrderControl.MechanicActionClick -= WorkOrderControl_MechanicActionClick;
            View.ConvertToInvoice -= View_ConvertToInvoice;
            View.CreatePurchaseOrder -= View_CreatePurchaseOrder;
            View.SendAsEmail -= View_SendAsEmail;
            View.SendAsSMS -= View_SendAsSMS;                                
        }

        /// <summary>
        /// Routes the line item grid buttons. Add, Edit and Delete each map to one handler, and any
        /// other button type throws NotImplementedException.
        /// </summary>
        private void View_GridActionClick(object sender, ButtonType buttonType, EventArgs e)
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
        /// An empty Guid means no customer is selected, so the payment term is left as it is.
        /// </summary>
        private void WorkOrderControl_InvoiceToChanged(object sender, EventArgs e)
        {
            Guid customerId = View.WorkOrderControl.InvoiceTo;

            // Only a real customer Id triggers the lookup in OnInvoiceToChanged.
            if (!customerId.Equals(Guid.Empty))
            {
                OnInvoiceToChanged(customerId);
            }
        }

        /// <summary>
        /// Routes the mechanic panel buttons. Add assigns, Delete un-assigns and Edit does nothing.
        /// Any other button type throws.
        /// </summary>
        private void WorkOrderControl_MechanicActionClick(object sender, ButtonType buttonType, EventArgs e)
        {
            switch (buttonType)
            {
                case ButtonType.Add:
                    OnAssignedMechanic();
                    break;
                case ButtonType.Delete:
                    OnUnAssigneMechanic();
                    break;
                case ButtonType.Edit:
                    break;
                default:
                    throw new NotImplementedException("");
            }
        }

        /// <summary>
        /// Converts the work order on the server, then hands the returned invoice to
        /// OnWorkOrderConverted. The busy indicator is cleared in finally, so it is reset even when
        /// the call throws or the early return is taken.
        /// </summary>
        private void View_ConvertToInvoice(object sender, EventArgs e)
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                ConvertWorkOrderToInvoiceResponse response = Agent.AccountReceivableService.ConvertWorkOrderToInvoice(new ConvertWorkOrderToInvoiceRequest()
                {
                    WorkOrderId = this.WorkOrder.Id
                });

                // On failure, return before any invoice form opens or any change event is
                // published.
                if (!response.Success)
                {
                    ApplicationManager.MessageShowWarning(response.Message, "Unable to convert work order");
                    return;
                }
                                
                OnWorkOrderConverted(response.Invoice);
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Wraps purchase order creation in the busy indicator, which the finally block always
        /// clears.
        /// </summary>
        private void View_CreatePurchaseOrder(object sender, EventArgs e)
        {
            try
            {
                ApplicationManager.ApplicationBusy(true);
                OnCreatePurchaseOrder();
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// Opens the SMS form for this work order. The recipient list comes from a fresh customer
        /// lookup and is null when that lookup fails.
        /// </summary>
        private void View_SendAsSMS(object sender, EventArgs e)
        {
            ApplicationManager.Manager<ISmsManager>().Execute(new SmsCommand(FormModal.Show, 
                                                              new SmsCommandInfo() {
                                                                   TemplateTranslator = TordeMex.TranslatorType.WorkOrder,
                                                                   ObjectId = this.WorkOrder.Id,
                                                                   To = GetCustomerMobile(this.WorkOrder.CustomerId)
                                                              }));
        }

        /// <summary>
        /// Opens the email form for this work order. The address comes from a fresh customer lookup
        /// and is an empty string when that lookup fails.
        /// </summary>
        private void View_SendAsEmail(object sender, EventArgs e)
        {        
            ApplicationManager.Manager<IEmailManager>().Execute(new EmailCommand(FormModal.Show, 
                                                                new EmailCommandInfo() {
                                                                    TemplateTranslator = TordeMex.TranslatorType.WorkOrder, 
                                                                    MailTo = GetCustomerEmail(this.WorkOrder.CustomerId),
                                                                    ObjectId = this.WorkOrder.Id
                                                                }));

        }
        
        /// <summary>
        /// Builds one purchase order per supplier from the ticked line items. For example, items A
        /// and B from supplier S1 and item C from supplier S2 give two orders, the first with two
        /// lines and the second with one. A null SupplierId becomes Guid.Empty through
        /// GetValueOrDefault, so all such items share one order.
        /// </summary>
        private void OnCreatePurchaseOrder()
        { 
            var poLines =  View.WorkOrderControl.LineItemsControl.TickedLineItems.GroupBy(li => li.SupplierId);
            var purchaseOrders = new List<DorlaBex.Service.Common.DTO.PurchaseOrder>();
            
            foreach(var pl in poLines)
            {
                DorlaBex.Service.Common.DTO.PurchaseOrder po = CreatePurchaseOrderHeader(pl.Key.GetValueOrDefault());
                LineItem[] linItems = CreatePurchaseOrderLineItems(po, pl.ToArray());
                // Each header is added to the published list before its save, whatever the save
                // result. Only orders that saved successfully are opened for display.
                purchaseOrders.Add(po);
                if (SavePurchaseOrder(po, linItems))
                {
                    DisplayCreatedPurchaseOrder(po.Id);                    
                }
            }

            // A single Added event covers the whole batch and is published only when at least one
            // supplier group existed.
            if (purchaseOrders.Any())
            {
                ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.PurchaseOrder>>().
                    Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.PurchaseOrder>(purchaseOrders, RecordState.Added));
            }
        }

        /// <summary>
        /// Builds an unsaved purchase order header for one supplier. It takes that supplier's
        /// payment term, status 2, today's date for both order and promised dates, the literal text
        /// shown as the order number, a link back to this work order and the company address as
        /// ship-to.
        /// </summary>
        private DorlaBex.Service.Common.DTO.PurchaseOrder CreatePurchaseOrderHeader(Guid supplierId)
        {
            DorlaBex.Service.Common.DTO.PurchaseOrder po = DorlaBex.Service.Common.DTO.PurchaseOrder.CreateNew();
            po.SupplierId = supplierId;
            po.PaymentTermId = GetSupplierPaymentTermId(supplierId);
            po.StatusId = 2;
            po.OrderDate = DateTime.Now;
            po.PromisedDate = DateTime.Now;
            po.OrderNumber = "<<Generated>>";
            po.WorkOrderId = this.WorkOrder.Id;
            po.ShipTo = GetCompanyAddress();
            return po;
        }

        /// <summary>
        /// Formats the session company's address as lines: street, suburb, then city and postcode
        /// on one line, then the country display name matched by CountryId. With no address on the
        /// company the result is an empty string.
        /// </summary>
        private string GetCompanyAddress()
        {      
            StringBuilder sb = new StringBuilder();
            Address address = ApplicationSession.Company.Address;
            if (address != null)
            {
                sb.AppendLine(address.Street);
                sb.AppendLine(address.Suburb);
                sb.AppendLine(address.City + " " + address.Postcode);
                sb.AppendLine(Agent.Countries.FirstOrDefault(c => c.GeoId == address.CountryId).DisplayName);            
            }
            return sb.ToString();
        }

        /// <summary>
        /// Copies the source line items into new purchase order lines in the same order and count.
        /// Helper.Convert copies the values, then each copy gets a fresh Id, ActionId set to the
        /// purchase order's Id and LineItemType 3, so the source items stay unchanged.
        /// </summary>
        private LineItem[] CreatePurchaseOrderLineItems(DorlaBex.Service.Common.DTO.PurchaseOrder po, LineItem[] sourceLineItems)
        {
            LineItem[] destItems = new LineItem[sourceLineItems.Length];
            for (int i = 0; i < sourceLineItems.Length; i++)
            {
                LineItem source = sourceLineItems[i];
                LineItem dest = new LineItem();
                Helper.Convert(source, dest);
                dest.Id = Guid.NewGuid();
                dest.ActionId = po.Id;                
                dest.RelatedLineItemId = dest.Id;
                dest.LineItemType = 3;
                destItems[i] = dest;                
            }
            return destItems;
        }

        /// <summary>
        /// Saves the header first and adds the lines only when the header succeeded. The return
        /// value reflects the header save alone. A line failure shows a warning but still returns
        /// true, so the caller opens that order.
        /// </summary>
        private bool SavePurchaseOrder(DorlaBex.Service.Common.DTO.PurchaseOrder po, LineItem[] poLines)
        { 
            var response  = Agent.AccountPayableService.AddPurchaseOrder(new AddPurchaseOrderRequest()
            {
                PurchaseOrder = po
            });

            if (response.Success)
            {
                var lineItemResponse = Agent.LineItemService.AddLineItem(new AddLineItemRequest()
                {
                    LineItems = poLines
                });

                if (!lineItemResponse.Success)
                {
                    ApplicationManager.MessageShowWarning(lineItemResponse.Message, "Unable to save lineitems");
                }
            }
            else
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save purchase order");
            }
            
            return response.Success;
        }
        
        /// <summary>
        /// Opens the new purchase order modelessly for editing. The busy indicator is set just
        /// before the manager call and cleared in finally.
        /// </summary>
        private void DisplayCreatedPurchaseOrder(Guid purchaseOrderId)
        {
            try
            {
                var purchaseOrderCommandInfo = new PurchaseOrderCommandInfo() { UniqueId = purchaseOrderId };
                var command = new EditCommand(purchaseOrderCommandInfo, FormModal.Modeless);
                ApplicationManager.ApplicationBusy(true);
                ApplicationManager.Manager<IPurchaseOrderManager>().Execute(command);
            }
            finally
            {
                ApplicationManager.ApplicationBusy(false);
            }
        }

        /// <summary>
        /// After a conversion this opens the invoice for editing. It then publishes the work order
        /// as Deleted and the invoice as Added, so lists drop the one and show the other. Last, it
        /// raises ItemExecuted if anyone subscribed.
        /// </summary>
        private void OnWorkOrderConverted(DorlaBex.Service.Common.DTO.Invoice invoice)
        {
            // Whether the invoice form shows the vehicle comes from a stored preference read at
            // this moment.
            var invoiceCommandInfo = new InvoiceCommandInfo() { UniqueId = invoice.Id, DisplayVehicleOnInvoiceCreated = DisplayVehicleOnInvoiceConverted()};
            var command = new EditCommand(invoiceCommandInfo);
            ApplicationManager.Manager<IInvoiceManager>().Execute(command);

            this.NotifyChanged(RecordState.Deleted);

            ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.Invoice>>().
              Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.Invoice>(new[] { invoice }, RecordState.Added));

            if (ItemExecuted != null)
            {
                ItemExecuted(new ItemExecuteEventArgs(this.WorkOrder.Id, SavingType.HeaderText));
            }
        }

        /// <summary>
        /// Seeds a new form: the inactive-customer flag, today's date for both work order and due
        /// dates, and the tax type. The tax type is fetched from the company information service
        /// each time the presenter is prepared.
        /// </summary>
        private void PrepareDefaultValues()
        {
            View.WorkOrderControl.IncludeInActiveCustomer = this.IncludeInActiveCustomer;
            View.WorkOrderControl.WorkOrderDate = DateTime.Now;
            View.WorkOrderControl.DueDate = DateTime.Now;

            Company company = Agent.CompanyService.GetCompanyInformation(new DorlaBex.Service.Common.Request.CompanyInfoRequest()).CompanyInfo;
            View.WorkOrderControl.TaxType = company.TaxType;
        }

        /// <summary>
        /// In Add mode the work order is auto-saved first, so the new line's ActionId refers to a
        /// stored work order. If the save fails or the view is invalid, no form opens. The default
        /// pricing level comes from the invoice-to customer.
        /// </summary>
        private void OnAddLineItem()
        {
            bool isSaved = true;
            if (View.FormMode == global::FormMode.Add)
            {
                isSaved = AutoSaved();
            }

            if (isSaved)
            { 
                var addCommand = new AddCommand(global::SavingType.Detail, global::FormModal.Show,
                                            new LineItemCommandInfo() {
                                                ActionId = this.WorkOrder.Id,
                                                LineItemType = TordeMex.LineItemType.WorkOrder, 
                                                DefaultPricingLevel = GetCustomerDefaultPricingLevel(this.WorkOrder.InvoiceTo)
                                            });
                ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
            }
        }
                
        /// <summary>
        /// Adds a text heading line in the same way as OnAddLineItem, auto-saving first in Add
        /// mode. The heading's adjacent record is the selected line item, or null when nothing is
        /// selected.
        /// </summary>
        private void LineItemsControl_AddTextHeading(object sender, EventArgs e)
        {
            bool isSaved = true;
            if (View.FormMode == global::FormMode.Add)
            {
                isSaved = AutoSaved();
            }

            if (isSaved)
            {
                var addCommand = new AddCommand(global::SavingType.HeaderText, global::FormModal.Show,
                                            new LineItemCommandInfo()
                                            {
                                                ActionId = this.WorkOrder.Id,
                                                LineItemType = TordeMex.LineItemType.WorkOrder,
                                                LineItemSubType = TordeMex.LineItemSubType.TextHeader,
                                                AdjuscentRecordId = GetAdjuscentId()
                                            });
                ApplicationManager.Manager<ILineItemManager>().Execute(addCommand);
            }
        }
        
        /// <summary>
        /// Returns the Id of the selected line item, or null when the grid has no selection.
        /// </summary>
        private Guid? GetAdjuscentId()
        {
            LineItem lineItem = View.WorkOrderControl.LineItemsControl.SelectedLineItem;
            if (lineItem != null)
            {
                return lineItem.Id;
            }

            return null;
        }

        /// <summary>
        /// With no selected line this does nothing. The sub type is cast from the stored integer,
        /// so header lines and normal lines open the matching edit form.
        /// </summary>
        private void OnEditLineItem()
        {
            LineItem lineItem = View.WorkOrderControl.LineItemsControl.SelectedLineItem;
            if (lineItem == null)
                return;
            
            var commandInfo = new LineItemCommandInfo() { 
                                    UniqueId = lineItem.Id, 
                                    LineItemType = TordeMex.LineItemType.WorkOrder,
                                    LineItemSubType = (TordeMex.LineItemSubType)lineItem.LineItemSubType
            };

            var editCommand = new EditCommand(commandInfo, FormModal.Show, global::SavingType.HeaderText);
            ApplicationManager.Manager<ILineItemManager>().Execute(editCommand);
        }
         
        /// <summary>
        /// Deletes the selected line after a Yes answer to the confirmation. The service call runs
        /// inside the callback given to the manager. On success it publishes a Deleted event for
        /// the in-memory line item, and on failure it only shows a warning.
        /// </summary>
        private void OnDeleteLineItem()
        {
            LineItem lineItem = View.WorkOrderControl.LineItemsControl.SelectedLineItem;

            if (lineItem != null)
            {
                string message = "Are you sure you want to delete this record?";
                if (ApplicationManager.MessageShowYesNo(message, "Delete LineItem") == DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);
                        ApplicationManager.Manager<ILineItemManager>().Execute(new DeleteCommand(lineItem.Id), new ExecuteService<Agent>(agent =>
                        {

                            DeleteLineItemResponse response = Agent.LineItemService.DeleteLineItem(new DorlaBex.Service.Common.Request.DeleteLineItemRequest() { LineItemIds = new Guid[] { lineItem.Id } });

                            if (response.Success)
                            {
                                ObserverHelper.GetEvent<RecordChangedEvent<DorlaBex.Service.Common.DTO.LineItem>>().
                                     Publish(new RecordChangedEventArgs<DorlaBex.Service.Common.DTO.LineItem>(new[] { lineItem }, RecordState.Deleted));
                            }
                            else
                            {
                                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete LineItem");
                            }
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
        /// Opens the employee job search scoped to this work order's Id. In Add mode the work order
        /// is auto-saved first, and the form is skipped if that save fails.
        /// </summary>
        private void OnAssignedMechanic()
        {
            bool isSaved = true;
            if (View.FormMode == global::FormMode.Add)
            {
                isSaved = AutoSaved();
            }
            
            if (isSaved)
            {
                SearchCommand command = new SearchCommand(FormModal.Show, new EmployeeJobCommandInfo() { JobId = this.WorkOrder.Id });
                ApplicationManager.Manager<IEmployeeJobManager>().Execute(command);
            }
        }

        /// <summary>
        /// Un-assigns every selected technician in one request, keyed by their employee Ids and
        /// this work order's Id. An empty selection does nothing.
        /// </summary>
        private void OnUnAssigneMechanic()
        {
            EmployeeJob[] empJobs = View.WorkOrderControl.MechanicControl.SelectedEmployeeJobs;
            if (empJobs.Any())
            {
                string message = string.Format("Are you sure you want to un assign this technician?");
                if (ApplicationManager.MessageShowYesNo(message, "Un-assign Technician") == DialogResult.Yes)
                {
                    try
                    {
                        ApplicationManager.ApplicationBusy(true);

                        UnAssignEmployeeResponse response = Agent.AccountReceivableService.UnAssignEmployee(new UnAssignEmployeeRequest()
                        {
                            EmployeeIds = empJobs.Select(e => e.EmployeeId).ToArray(),
                            JobId = this.WorkOrder.Id
                        });

                        // On failure, return before publishing, so lists still show the
                        // assignments.
                        if (!response.Success)
                        {
                            ApplicationManager.MessageShowWarning(response.Message, "Unable to un-assign technician");
                            return;
                        }

                        ObserverHelper.GetEvent<RecordChangedEvent<EmployeeJob>>().
                                Publish(new RecordChangedEventArgs<EmployeeJob>(empJobs, RecordState.Deleted));
                    }
                    finally
                    {
                        ApplicationManager.ApplicationBusy(false);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the payment term of the first supplier found. A supplier with no term gives
        /// Guid.Empty through GetValueOrDefault.
        /// </summary>
        private Guid GetSupplierPaymentTermId(Guid supplierId)
        {
            var response = Agent.AccountPayableService.FindSupplier(
                                    new DorlaBex.Service.Common.Request.FindSupplierRequest() { SupplierId = supplierId });
            return response.Suppliers.FirstOrDefault().PaymentTermId.GetValueOrDefault();
        }

        #endregion
        #region Customer
        
        /// <summary>
        /// Each customer helper here runs its own FindCustomer call. A failed response returns an
        /// empty string.
        /// </summary>
        private string GetCustomerEmail(Guid customerId)
        {
            FindCustomerResponse response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
            {
                CustomerId = customerId
            });
            if (!response.Success)
            {
                return "";
            }

            DorlaBex.Service.Common.DTO.Customer customer = response.Customers.FirstOrDefault();

            return customer.Email;
        }

        /// <summary>
        /// Wraps the customer's name and mobile number in a single contact entry typed "Customer"
        /// for the SMS form. A failed lookup returns null.
        /// </summary>
        private DorlaBex.Service.Common.DTO.ContactSummary[] GetCustomerMobile(Guid customerId)
        {
            FindCustomerResponse response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
            {
                CustomerId = customerId
            });
            if (!response.Success)
            {
                return null;
            }

            DorlaBex.Service.Common.DTO.Customer customer = response.Customers.FirstOrDefault();

            return new DorlaBex.Service.Common.DTO.ContactSummary[]{ new DorlaBex.Service.Common.DTO.ContactSummary()
                                                                 {
                                                                    ContactName = customer.CustomerName,
                                                                    ContactType = "Customer",
                                                                    Mobile = customer.Mobile
                                                                 }};        
        }

        /// <summary>
        /// Returns the customer's default pricing level, or null when the lookup fails or the
        /// customer has no level set.
        /// </summary>
        private int? GetCustomerDefaultPricingLevel(Guid customerId)
        {
            FindCustomerResponse response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
            {
                CustomerId = customerId
            });

            if (!response.Success)
            {
                return null;
            }

            DorlaBex.Service.Common.DTO.Customer customer = response.Customers.FirstOrDefault();

            return customer.DefaultPricingLevel;     
        }
        
        /// <summary>
        /// Copies the customer's payment term into the control, using the type's default value when
        /// the customer has none.
        /// </summary>
        protected void OnInvoiceToChanged(Guid customerId)
        {
            FindCustomerResponse response = Agent.AccountReceivableService.FindCustomer(new FindCustomerRequest()
            {
                CustomerId = customerId
            });

            DorlaBex.Service.Common.DTO.Customer customer = response.Customers.FirstOrDefault();

            View.WorkOrderControl.PaymentTermId = customer.PaymentTermId.GetValueOrDefault();
            
        }

        #endregion

        /// <summary>
        /// Reads the preference values for type 7 and keys them by description. The value stored
        /// under "DisplayVehicleOnInvoiceCreated" is cast to bool. ToDictionary throws on duplicate
        /// descriptions, and the indexer throws KeyNotFoundException when that entry is absent.
        /// </summary>
        private bool DisplayVehicleOnInvoiceConverted()
        {
            FindPreferenceValueResponse response = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest() { PreferenceType = 7 });
            var preferenceValue = response.PreferenceValues.ToDictionary(p => p.PreferenceDescription);
            return (bool)preferenceValue["DisplayVehicleOnInvoiceCreated"].Value;
        }        
                
        /// <summary>
        /// Handlers are removed only on an explicit dispose, never during finalization, and the
        /// base disposal always runs after that.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
            }
            base.Dispose(disposing);
        }
    }
}
