/*
 * Drives the stock adjustment form. It can preselect one stock row from the command info. On save
 * it collects the adjustments from the inventory grid and sends them, with the remark, in one
 * AdjustStock call. After success it raises Executed with the current form's key, then publishes a
 * Modified notification listing each adjusted item by Id. _stockAdjustments carries the grid's
 * data from ProcessDataTobeSaved to Execute and OnSaved.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.View.Product;
using Qualetec.Windows;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Qualetec.Windows.Presenter.Product
{
    public class AdjustInventoryPresenter : ModePresenter<IAdjustInventoryView>
    {
        private Command command;
        /// <summary>
        /// May be null; InitializeData checks it before reading UniqueId.
        /// </summary>
        private ICommandInfo commandInfo;

        /// <summary>
        /// Captured from the grid in ProcessDataTobeSaved; Execute and NotifyChanged both depend on
        /// it being set first.
        /// </summary>
        private IList<StockAdjustment> _stockAdjustments;

        public AdjustInventoryPresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IAdjustInventoryView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        public override event ExecuteItemHandler Executed;
        public override void PreparePresenter()
        {
            // The title is set before base preparation runs.
            SetTitle();
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // A preselection is made only when command info exists and its UniqueId is not
            // Guid.Empty; otherwise the grid keeps its own default.
            if (commandInfo != null && commandInfo.UniqueId != Guid.Empty)
            {
                View.AdjustmentInventory.InventoryGrid.DefaultSelectedStock = commandInfo.UniqueId;
            }
            base.InitializeData();
              
        }

        protected override bool Execute()
        {
            // All adjustments go in one request, together with the single remark typed in the
            // view.
            AdjustStockResponse response = Agent.ProductService.AdjustStock(new AdjustStockRequest
            {
                StockAdjustments = _stockAdjustments.ToArray(),
                Remark = View.AdjustmentInventory.Remark
            });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Qualetec workshop");
            }
            return response.Success;
        }

        protected override void ProcessDataTobeSaved()
        {
            _stockAdjustments = View.AdjustmentInventory.InventoryGrid.StockAdjustments;
        }

        protected override void SetTitle()
        {
            View.Title = "Adjust Stock";
        }

        protected override void OnSaved()
        {
            if (Executed != null)
            {
                // The key passed is the manager's current form key, not a product Id, and it is
                // sent before NotifyChanged publishes.
                Executed(command.Manager.CurrentForm.Key);
            }
            NotifyChanged();
        }

        private void NotifyChanged()
        {
            // Each adjustment becomes a ProductItem stub carrying only its Id. Example: two
            // adjustments with Ids A and B publish two items, A and B, marked Modified.
            ObserverHelper.GetEvent<RecordChangedEvent<ProductItem>>().Publish(
                new RecordChangedEventArgs<ProductItem>(
                    _stockAdjustments.Select(s => new ProductItem
                    {
                        Id = s.Id
                    }).ToArray(),
                    RecordState.Modified
                    )
                );

        }
    }
}
