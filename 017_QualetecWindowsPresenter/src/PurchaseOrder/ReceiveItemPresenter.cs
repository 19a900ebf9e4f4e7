/*
 * Receives items against a purchase order: the order named by the command info and its line items
 * are loaded; the user enters the quantity received on each line, and saving sends those quantities
 * to the accounts payable service, announces the receipt and closes the screen.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Observer;
using Qualetec.Windows.Args;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Events;
using Qualetec.Windows.Controls;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presenter.PurchaseOrder
{
    public class ReceiveItemPresenter : ModePresenter<IReceiveItemView>
    {
        /// <summary>
        /// Only UniqueId is read from it, to find the order.
        /// </summary>
        private readonly ReceiveItemCommandInfo _commandInfo;
        private DorlaBex.Service.Common.DTO.PurchaseOrder _order;
        private AsyncBindingList<DorlaBex.Service.Common.DTO.LineItem> _lineItems;

        public ReceiveItemPresenter(IReceiveItemView view, ReceiveItemCommandInfo commandInfo)
            : base(view)
        {
            _commandInfo = commandInfo;
        }

        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        public override void PreparePresenter()
        {
            // The grid is switched to receive entry with adding turned off. Its source list is
            // created before base.PreparePresenter, so InitializeData can fill it.
            View.AllowCommit = true;
            View.ReceiveItem.LineItemsControl.DisplayReceive = true;
            View.ReceiveItem.LineItemsControl.AllowEditReceivedItem = true;
            View.ReceiveItem.LineItemsControl.AllowAdd = false;
            _lineItems = View.ReceiveItem.LineItemsControl.CreateSource();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // A failed lookup warns and returns. So does a missing order, silently. In both cases
            // base.InitializeData is skipped and _order stays null.
            var order = Agent.AccountPayableService.FindPurchaseOrder(new FindPurchaseOrderRequest { PurchaseOrderId = _commandInfo.UniqueId });
            if (!order.Success)
            {
                ApplicationManager.MessageShowWarning(order.Message, "Unable to load purchase order");
                return;
            }
            _order = order.PurchaseOrders.FirstOrDefault();
            if (_order == null)
                return;
            // Binding is suspended while the header fields and the lines are filled, and resumed
            // afterwards.
            View.BeginDataBinding();
            View.ReceiveItem.OrderNumber = _order.OrderNumber;
            View.ReceiveItem.OrderDate = _order.OrderDate;
            View.ReceiveItem.SupplierId = _order.SupplierId;
            View.ReceiveItem.PaymentTermId = _order.PaymentTermId;
            View.ReceiveItem.Subtotal = _order.Subtotal;
            View.ReceiveItem.TaxTotal = _order.TaxTotal;
            View.ReceiveItem.Total = _order.Subtotal + _order.TaxTotal;
            // Lines are fetched by the order's id, at most 1000. If this lookup fails, the header
            // still shows and the grid stays empty.
            var lineItems = Agent.LineItemService.FindLineItem(new FindLineItemRequest { ActionId = _order.Id, Paging = new System.Linq.Dynamic.Paging { Take = 1000 } });
            if (lineItems.Success)
                _lineItems.AddRange(lineItems.LineItems);
            View.EndDataBinding();
            base.InitializeData();
        }

        protected override bool Execute()
        {
            // Only lines with a positive QtyReceived are sent. Null and zero are skipped, so lines
            // holding 5, null and 0 send one item with amount 5.
            var received = _lineItems.Where(i => i.QtyReceived.GetValueOrDefault() > 0)
                .Select(i => new DorlaBex.Service.Common.DTO.ReceiveItem { Id = i.Id, Amount = i.QtyReceived.Value }).ToArray();
            var response = Agent.AccountPayableService.ReceiveItem(new ReceiveItemRequest { PurchaseOrderId = _order.Id, ReceiveItems = received });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to receive items");
            }
            // On failure the warning is shown and false is returned.
            return response.Success;
        }

        protected override void OnSaved()
        {
            // The event carries every loaded line, not only the received ones. ItemExecuted then
            // asks for the screen to close.
            ObserverHelper.GetEvent<ItemReceivedEvent>().Publish(new ItemReceivedEventArgs(_order, _lineItems.ToArray()));
            if (ItemExecuted != null)
            {
                ItemExecuted(new ItemExecuteEventArgs(_order.Id, SavingType.Close));
            }
        }

        protected override void SetTitle()
        {
            // The title falls back to plain text until an order has loaded.
            View.Title = _order == null ? "Receive Items" : string.Format("Receive Items -- {0}", _order.OrderNumber);
        }
    }
}
