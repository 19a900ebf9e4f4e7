/*
 * Drives the add mode of the work order screen on top of WorkOrderPresenter. Preparation turns off
 * the invoice, purchase order and send actions. Initialization copies whatever the launch command
 * carries onto the work order control, lets the base load its data, and then focuses the customer
 * field. Saving builds a fresh DTO, lets the base fill it, forces the status to Active, and sends
 * it through the agent's AddWorkOrder call. On success, OnSaved raises Executed with the new id
 * and reports a new record. The customer-changed handler is attached along with the base handlers
 * and removed again when the presenter is disposed.
 */
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.View.WorkOrder;
using System.Reactive;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Controls;
using System;
using Qualetec.Observer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Presentation;
using Qualetec.Windows.View;
using Qualetec.Windows.Common;

namespace Qualetec.Windows.Presenter.WorkOrder
{
    public class AddWorkOrderPresenter : WorkOrderPresenter
    {
        #region Event Handlers

        public override event ExecuteItemHandler Executed;

        #endregion Event Handlers
        
        #region Constructors

        public AddWorkOrderPresenter(IWorkOrderView view, WorkOrderCommandInfo commandInfo)
            : base(view, commandInfo)
        {

        }

        #endregion Constructors

        #region Overrides

        public override void PreparePresenter()
        {
            // New orders leave out inactive customers; this is set before the base preparation
            // runs.
            IncludeInActiveCustomer = false;

            //Inactivate every action; actions only available on updating
            View.AllowConvertToInvoice = false;
            View.AllowCreatePurchaseOrder = false;
            View.AllowSendWorkOrder = false;

            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // Pre-filling happens before base.InitializeData runs, and focus is set only after
            // both finish.
            InitializeControl();
            
            base.InitializeData();

            //Initial focus on Customer
            View.WorkOrderControl.InitialFocus();
        }

        private void InitializeControl()
        {
            // Without a launch command, the control keeps its own defaults.
            if (CommandInfo == null)
            {
                return;
            }

            // A supplied customer becomes the billing party and the default billing party too. For
            // example, launching for customer X bills X, and OnInvoiceToChanged is called with X.
            if (CommandInfo.CustomerId.HasValue)
            {
                View.WorkOrderControl.CustomerId = CommandInfo.CustomerId.Value;
                View.WorkOrderControl.InvoiceTo = CommandInfo.CustomerId.Value;
                View.WorkOrderControl.DefaultInvoiceTo = CommandInfo.CustomerId.Value;
                OnInvoiceToChanged(CommandInfo.CustomerId.Value);
            }

            if (CommandInfo.VehicleId.HasValue)
            {
                View.WorkOrderControl.VehicleId = CommandInfo.VehicleId.Value;
            }

            // The control's own setting is overridden only when the command supplies a value.
            if (CommandInfo.AllowEditCustomer.HasValue)
                View.WorkOrderControl.AllowEditCustomer = (bool)CommandInfo.AllowEditCustomer.Value;

            if (CommandInfo.WorkOrderDate.HasValue)
            {
                View.WorkOrderControl.WorkOrderDate = CommandInfo.WorkOrderDate.Value;
                View.WorkOrderControl.DueDate = CommandInfo.WorkOrderDate.Value; //default
            }
        }    

        protected override void ProcessDataTobeSaved()
        {
            // A new DTO replaces any earlier WorkOrder before the base copies the view into it.
            // Because the status is set afterwards, any status the base assigned is overwritten
            // with Active.
            WorkOrder = Qualetec.DorlaBex.Service.Common.DTO.WorkOrder.CreateNew();

            base.ProcessDataTobeSaved();

            WorkOrder.StatusId = (int)TordeMex.WorkOrderStatus.Open;
        }

        protected override bool Execute()
        {
            // On failure, a warning shows the service message and false is returned, so the caller
            // sees the save as failed.
            var response = Agent.AccountReceivableService.AddWorkOrder(new AddWorkOrderRequest { WorkOrder = WorkOrder });

            if(!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, string.Format("Unable to save {0}", "WorkOrder"));
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            // The null check skips raising the event when there are no subscribers. Subscribers
            // receive the id of the WorkOrder just sent.
            if (Executed != null)
            {
                Executed(WorkOrder.Id);
            }

            NotifyChanged(RecordState.New);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Work Order";
        }

        protected override void AddEventHandlers()
        {
            base.AddEventHandlers();

            ((ISalesTransactionControl)View.WorkOrderControl).SalesCustomerChanged += AddWorkOrderPresenter_SalesCustomerChanged;
        }

        protected override void RemoveEventHandlers()
        {
            base.RemoveEventHandlers();

            ((ISalesTransactionControl)View.WorkOrderControl).SalesCustomerChanged -= AddWorkOrderPresenter_SalesCustomerChanged;
        }

        private void AddWorkOrderPresenter_SalesCustomerChanged(object sender, EventArgs e)
        {
            // The billing party is filled only when a customer is chosen and no InvoiceTo is set
            // yet, so an explicit InvoiceTo is never replaced.
            if (View.WorkOrderControl.CustomerId != Guid.Empty && View.WorkOrderControl.InvoiceTo == Guid.Empty)
            {
                View.WorkOrderControl.DefaultInvoiceTo = View.WorkOrderControl.CustomerId;
                View.WorkOrderControl.InvoiceTo = View.WorkOrderControl.CustomerId;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers, including the customer-changed subscription, are detached only on
                // explicit disposal, before the base cleans up.
                RemoveEventHandlers();
            }
            base.Dispose(disposing);
        }

        #endregion Overrides
    }
}
