/*
 * Edits one existing line item, loaded by the view's UniqueId, through the line control.
 * InitializeData loads and binds the line, then sets which fields are shown and editable by line
 * type and subtype. ProcessDataTobeSaved copies the control back into the same object, Execute
 * sends it as an update and swaps in the server's copy, and OnSaved raises Executed and publishes
 * the line as changed. Purchase order and supplier invoice lines hide sell fields and keep their
 * supplier.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.LineItem;
using Qualetec.DorlaBex.Proxy;
using System.Linq;

namespace Qualetec.Windows.Presenter.LineItem
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

    public partial class EditLineItemPresenter : LineItemPresenter<ILineItemView>
    {
        public override event ExecuteItemHandler Executed;
        /// <summary>
        /// The line being edited: InitializeData loads it, the control's values are copied into it
        /// before saving, and a successful update replaces it with the server's copy.
        /// </summary>
        private LineItem _lineItem;
        public EditLineItemPresenter(ILineItemView view, LineItemCommandInfo commandInfo)
            :base(view, commandInfo)
        {
        }

        #region Overrides

        protected override void InitializeProductData()
        {
            Qualetec.Windows.Common.Utilities.DataBind(_lineItem, View.LineItemControl);
            View.LineItemControl.DefaultSupplierId = _lineItem.SupplierId;
        }

        protected override void InitializeData()
        {
            // Binding runs between BeginDataBinding and EndDataBinding, and the finally block
            // makes sure EndDataBinding runs even when loading or binding throws; the title is set
            // only when a line was loaded, because it reads the line's fields.
            try
            {
                _lineItem = GetLineItem();
                View.BeginDataBinding();

                InitializeProductData();

                base.InitializeData();
                InitializeControls();
            }
            finally
            {
                if (_lineItem != null)
                    SetTitle();
                View.EndDataBinding();
            }
        }

        private void InitializeControls()
        {
            bool Enable = (CommandInfo.LineItemType != TordeMex.LineItemType.PurchaseOrder) 
                    && (CommandInfo.LineItemType != TordeMex.LineItemType.SupplierInvoice);// WDO None 

            // Custom lines keep their category locked; for purchase orders and supplier invoices,
            // sell fields and category and supplier editing are off, and the supplier becomes
            // mandatory instead.
            bool IsCustom = _lineItem.LineItemSubType == (int)TordeMex.LineItemSubType.Custom;

            View.LineItemControl.SupplierMandatory = !Enable;
            View.LineItemControl.EnabledCategory = !IsCustom && Enable;
            View.LineItemControl.EnabledSupplier = Enable;
            View.LineItemControl.DisplaySellPricingType = Enable;
            View.LineItemControl.DisplaySellPricingPercentage = Enable;
            View.LineItemControl.DisplaySellDiscount = Enable;
            View.LineItemControl.DisplaySellPrice = Enable;            
        }

        protected override void ProcessDataTobeSaved()
        {
            Qualetec.Windows.Common.Utilities.DataUpdate(View.LineItemControl, _lineItem);
            if (CommandInfo.LineItemType != TordeMex.LineItemType.PurchaseOrder && CommandInfo.LineItemType != TordeMex.LineItemType.SupplierInvoice)
                _lineItem.SupplierId = View.LineItemControl.DefaultSupplierId;   // a purchase order's or bill's line keeps its order's supplier
        }

        protected override bool Execute()
        {
            UpdateLineItemResponse response = Agent.LineItemService.UpdateLineItem(
                new UpdateLineItemRequest() { LineItems = new[] { _lineItem } });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save line item");
            }
            else
            {
                // The server's copy replaces the local one, so Executed and the change event carry
                // what was saved.
                _lineItem = response.LineItems.FirstOrDefault();                
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                Executed(_lineItem.Id);
            }

            NotifyChanged(RecordState.Change);
        }

        protected void NotifyChanged(RecordState recordState)
        {
            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(new[] { _lineItem }, recordState));
        }
        #endregion
        #region Private helpers

        protected override void SetTitle()
        {
            // The title shows the line's description followed by its product code in brackets.
            View.Title = string.Format("Edit LineItem -- {0} ({1})", _lineItem.ProductDescription, _lineItem.ProductCode);
        }

        #endregion
    }
}
