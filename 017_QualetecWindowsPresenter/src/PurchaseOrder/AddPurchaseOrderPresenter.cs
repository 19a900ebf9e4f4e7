/*
 * Builds a new purchase order from the view and submits it through the payables agent. On load,
 * command-info presets for the supplier and its editability are pushed into the view while data
 * binding is suspended, and then focus is set. Saving replaces PurchaseOrder with a fresh
 * instance, lets the base class process it and forces StatusId, and then Execute sends it. OnSaved
 * then raises Executed with the order's Id and calls NotifyChanged.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.PurchaseOrder;
namespace Qualetec.Windows.Presenter.PurchaseOrder
{
    public class AddPurchaseOrderPresenter : PurchaseOrderPresenter
    {
        public override event ExecuteItemHandler Executed;

        public AddPurchaseOrderPresenter(IPurchaseOrderView view, PurchaseOrderCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        protected override void InitializeData()
        {
            ((IControlDataBinding)View).BeginDataBinding();

            // Presets are applied before base.InitializeData runs, and both happen while data
            // binding is suspended.
            InitializeControl();
            base.InitializeData();

            ((IControlDataBinding)View).EndDataBinding();

            View.PurchaseOrder.InitialFocus();
        }

        private void InitializeControl()
        {
            if (CommandInfo == null)
            {
                return;
            }

            if (CommandInfo.SupplierId.HasValue)
            {
                View.PurchaseOrder.SupplierId = CommandInfo.SupplierId.GetValueOrDefault();
                // The preset supplier is passed to OnSupplierChanged only after the view already
                // holds it.
                OnSupplierChanged(CommandInfo.SupplierId.GetValueOrDefault());
            }

            if (CommandInfo.AllowEditSupplier.HasValue)
            {
                View.PurchaseOrder.AllowEditSupplier = CommandInfo.AllowEditSupplier.GetValueOrDefault();
            }
   
        }

        protected override void ProcessDataTobeSaved()
        {
            // A new instance is created on every save, so nothing from an earlier attempt carries
            // into this one.
            this.PurchaseOrder = Qualetec.DorlaBex.Service.Common.DTO.PurchaseOrder.CreateNew();
           
            base.ProcessDataTobeSaved();
            // This is set after base processing, so any StatusId assigned there is overwritten
            // with 1.
            this.PurchaseOrder.StatusId = 1;
        }

        protected override bool Execute()
        {
            AddPurchaseOrderResponse responses = Agent.AccountPayableService.AddPurchaseOrder(new AddPurchaseOrderRequest
            {
                PurchaseOrder = this.PurchaseOrder,
            });
            if (!responses.Success)
            {
                ApplicationManager.MessageShowWarning(responses.Message, string.Format("Unable to save {0}", "Purchase Order"));
            }
            // A failed save returns false after the warning, which shows the message taken from
            // the service response.
            return responses.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                // Listeners receive the Id before NotifyChanged runs.
                Executed(this.PurchaseOrder.Id);
            }
            NotifyChanged();
        }

        protected override void SetTitle()
        {
            this.View.Title = "Add Purchase Order";
        }
    }


}
