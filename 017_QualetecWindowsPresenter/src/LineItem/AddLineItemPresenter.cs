/*
 * Lets the user add line items to the command's document in one of three ways: from products
 * picked in a grid, from a line that a plug-in page put in PriceBookLineItem, or as a custom line
 * typed into the line control. Grid selection and rebinding events go through OnSelectionChanged,
 * which decides whether the control may be edited and binds a single picked record into it. The
 * Custom and Normal view events switch between the two add modes. When saving,
 * ProcessDataTobeSaved builds the lines into the lineItems field, Execute sends them to the line
 * item service and keeps the server's copies, and OnSaved publishes those copies as added records.
 * For purchase order and supplier invoice lines, sell pricing is hidden and the supplier comes
 * from the command instead of the control.
 */
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.LineItem;
using Qualetec.DorlaBex.Proxy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Qualetec.Windows.Presenter.LineItem
{
    using LineItem = Qualetec.DorlaBex.Service.Common.DTO.LineItem;

    public partial class AddLineItemPresenter : LineItemPresenter<IAddLineItemView>
    {
        /// <summary>
        /// Lines built for the current save: ProcessDataTobeSaved sets them, a successful Execute
        /// replaces them with the server's returned lines, and OnSaved publishes them.
        /// </summary>
        private LineItem[] lineItems;

        public event Action DataInitializing;

        /// <summary>The line a plug-in page (the price book) filled the line control from; saved instead of the picked product until a product is picked again.</summary>
        public LineItem PriceBookLineItem { get; set; }

        public AddLineItemPresenter(IAddLineItemView view, LineItemCommandInfo commandInfo): base(view, commandInfo)        
        {
        }

        #region Methods

        public override void PreparePresenter()
        {
            if (CommandInfo != null)
            {
                // Sell-side fields and category and supplier editing apply only when the line type
                // is neither PurchaseOrder nor SupplierInvoice; the auto-add option stays hidden
                // until custom mode is chosen.
                bool Enable = (CommandInfo.LineItemType != TordeMex.LineItemType.PurchaseOrder) 
                    && (CommandInfo.LineItemType != TordeMex.LineItemType.SupplierInvoice); // WDO None 

                View.LineItemControl.EnabledCategory = Enable;
                View.LineItemControl.EnabledSupplier = Enable;
                View.LineItemControl.DisplaySupplier = Enable;
                View.LineItemControl.DisplaySellPricingType = Enable;
                View.LineItemControl.DisplaySellPricingPercentage = Enable;
                View.LineItemControl.DisplaySellDiscount = Enable;
                View.LineItemControl.DisplaySellPrice = Enable;       
                View.LineItemControl.DisplayAutoAddItem = false;
            }
            // Handlers are attached even when CommandInfo is null, and Dispose detaches the same
            // four, so the two lists must be kept in step.
            AddEventHandlers();                 

            base.PreparePresenter();
        }
        #endregion

        #region Overrides

        protected override void InitializeProductData()
        {
            // In this class it is called from OnSelectionChanged only when exactly one record is
            // selected, so First has a record; that record's values are bound into the control and
            // its supplier becomes the control's default supplier.
            var lineItem = View.SelectedGrid.GetSelectedRecords().First();
            Qualetec.Windows.Common.Utilities.DataBind(lineItem, View.LineItemControl);
            View.LineItemControl.DefaultSupplierId = lineItem.SupplierId;
        }

        protected override void ProcessDataTobeSaved()
        {
            lineItems = GetLineItemsToSave();
        }

        protected override bool Execute()
        {
            // The product-list flag is read from the control, which View_Custom sets to true and
            // View_Normal to false. On success the returned lines replace lineItems so OnSaved
            // publishes the server's copies; on failure a warning is shown and false is returned.
            AddLineItemResponse response = Agent.LineItemService.AddLineItem(new AddLineItemRequest() { LineItems = lineItems,
                                                                                                       AddItemToProductList = View.LineItemControl.AddItemToProductList });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save lineitem");
            }
            else
            {
                lineItems = response.LineItems;
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            // The control is cleared before publishing so another line can be entered; subscribers
            // receive every saved line with RecordState.Add.
            View.LineItemControl.Clear();

            ObserverHelper.GetEvent<RecordChangedEvent<LineItem>>().Publish(new RecordChangedEventArgs<LineItem>(lineItems, RecordState.Add));
        }

        #endregion

        #region Private helpers

        protected override void SetTitle()
        {
            // The enum member name goes into the title, e.g. PurchaseOrder gives "Add
            // PurchaseOrder Line Item".
            View.Title = string.Format("Add {0} Line Item", CommandInfo.LineItemType.ToString());
        }

        private void AddEventHandlers()
        {
            View.SelectedGrid.SelectionChanged += ProductGrid_OnSelectionChanged;
            View.SelectedGrid.DataBindingComplete += ProductGrid_BindingCompleted;
            View.Custom += View_Custom;
            View.Normal += View_Normal;
        }

        private void RemoveEventHandlers()
        {
            View.SelectedGrid.SelectionChanged -= ProductGrid_OnSelectionChanged;
            View.SelectedGrid.DataBindingComplete -= ProductGrid_BindingCompleted;
            View.Custom -= View_Custom;
            View.Normal -= View_Normal;
        }

        private void ProductGrid_OnSelectionChanged(object sender, EventArgs e)
        {
            OnSelectionChanged();
        }

        /// <summary>
        /// A rebind of the grid is handled like a selection change, so the control and commit state
        /// follow the newly bound selection.
        /// </summary>
        private void ProductGrid_BindingCompleted(object sender, EventArgs e)
        {
            OnSelectionChanged();
        }

        private void OnSelectionChanged()
        {
            IList<LineItem> records = View.SelectedGrid.GetSelectedRecords();
            // Any selection change drops a line set by the price book page, so the next save falls
            // back to the grid records.
            PriceBookLineItem = null;

            // No selection locks the control and turns commit off; several records only turn
            // editing off and leave commit as it was; exactly one record is bound into the control
            // for editing.
            if (!records.Any())
            {
                View.LineItemControl.AllowEdit = false;
                View.AllowCommit = false;
            }
            else if (records.Count > 1)
            {
                View.LineItemControl.AllowEdit = false;
            }
            else
            {
                View.LineItemControl.AllowEdit = true;
                InitializeProductData();
            }
        }
        

        /// <summary>
        /// Switches to custom mode: the grid is disabled, category, supplier and cost type become
        /// editable, sell fields follow the same line-type rule as PreparePresenter, the
        /// product-list option is shown and ticked, and the control is cleared with a quantity of
        /// 1.
        /// </summary>
        private void View_Custom(object sender, EventArgs e)
        {
            View.LineItemControl.AllowEdit = true;
            bool Enable = (CommandInfo.LineItemType != TordeMex.LineItemType.PurchaseOrder) 
                    && (CommandInfo.LineItemType != TordeMex.LineItemType.SupplierInvoice);// WDO None 

            View.AddMode = LineItemMode.Custom;

            View.SelectedGrid.EnableControl = false;
            View.LineItemControl.EnabledCategory = true;
            View.LineItemControl.EnabledSupplier = true;
            View.LineItemControl.DisplayCostType = true;
            View.LineItemControl.DisplaySellPricingType = Enable;
            View.LineItemControl.DisplaySellPricingPercentage = Enable;
            View.LineItemControl.DisplaySellDiscount = Enable;
            View.LineItemControl.DisplaySellPrice = Enable;
            View.LineItemControl.AllowEditCostType = true;
            View.LineItemControl.DisplayAutoAddItem = true;
            View.LineItemControl.AddItemToProductList = true;
            View.LineItemControl.Clear();
            View.LineItemControl.Quantity = decimal.One;
        }

        /// <summary>
        /// Returns to product mode by re-enabling the grid and turning the product-list option off,
        /// then reruns OnSelectionChanged so the control again reflects the grid selection.
        /// </summary>
        private void View_Normal(object sender, EventArgs e)
        {
            bool Enable = (CommandInfo.LineItemType != TordeMex.LineItemType.PurchaseOrder) 
                    && (CommandInfo.LineItemType != TordeMex.LineItemType.SupplierInvoice);// WDO None 

            View.AddMode = LineItemMode.Product;

            View.SelectedGrid.EnableControl = true;
            View.LineItemControl.EnabledCategory = Enable;
            View.LineItemControl.EnabledSupplier = Enable;
            View.LineItemControl.AddItemToProductList = false;
            View.LineItemControl.DisplayAutoAddItem = false;
            OnSelectionChanged();
        }

        protected Qualetec.DorlaBex.Service.Common.DTO.ProductItem GetProduct(Guid productId)
        {
            // Looks up one product by id; a failure shows a warning, and the first returned
            // product, or null, is returned.
            FindProductItemResponse response = Agent.ProductService.FindProductItem(new FindProductItemRequest() { ProductIds = new Guid[] { productId } });

            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load Product");
            }
            return response.Products.FirstOrDefault();
        }          

        /// <summary>
        /// Chooses the lines to save in this order: custom mode builds one line from the control;
        /// otherwise a line left by the price book wins; otherwise the grid selection is used,
        /// where several records are each copied with quantity 1 and a single record is merged with
        /// the control's values.
        /// </summary>
        private LineItem[] GetLineItemsToSave()
        {
            if (View.AddMode == LineItemMode.Custom)
            {
                return GetCustomLineItems();
            }
            else if (PriceBookLineItem != null)
            {
                return new [] {GetSingleLineItemToSave(PriceBookLineItem)};
            }
            else
            {
                IList<LineItem> SelectedLineItems = View.SelectedGrid.GetSelectedRecords();

                if (SelectedLineItems.Count > 1)
                {
                    return SelectedLineItems.Select(i => GetLineItemToSave(i)).ToArray();
                }
                else
                {
                    return new [] {GetSingleLineItemToSave(SelectedLineItems.FirstOrDefault())};
                }
            }
        }

        /// <summary>
        /// Builds a new custom line purely from the control's values, with a fresh id and the
        /// command's action and line type.
        /// </summary>
        private LineItem[] GetCustomLineItems()
        {
            LineItem lineItem = new LineItem();

            //Generic LineItem Info
            lineItem.Id = Guid.NewGuid();
            lineItem.ActionId = CommandInfo.ActionId;
            lineItem.LineItemType = (int)CommandInfo.LineItemType;
            lineItem.LineItemSubType = (int)TordeMex.LineItemSubType.Custom;

            //Values fron view
            lineItem.Quantity = View.LineItemControl.Quantity;
            lineItem.ProductDescription = View.LineItemControl.ProductDescription;
            lineItem.UnitCost = View.LineItemControl.UnitCost;
            lineItem.PriceTypeId = View.LineItemControl.PriceTypeId;

            lineItem.PricingTypePercentage = View.LineItemControl.PricingTypePercentage;                  
          
            // The control's discount is stored as a percentage of its unit sell: a discount of 5
            // on a unit sell of 50 gives 10, and a unit sell of zero or less stores 0.
            lineItem.Discount = View.LineItemControl.UnitSell > 0 ? (View.LineItemControl.Discount / Convert.ToDecimal(View.LineItemControl.UnitSell)) * 100 : 0;

            lineItem.UnitSell = View.LineItemControl.UnitSell;

            lineItem.TaxType = View.LineItemControl.TaxType;

            // An unset costing type becomes the enum's default value.
            lineItem.CostingType = View.LineItemControl.CostingType.GetValueOrDefault();

            lineItem.CategoryId = View.LineItemControl.CategoryId;

            // Purchase order and supplier invoice lines take the command's supplier instead of the
            // control's.
            SetProductSupplier(lineItem, View.LineItemControl.DefaultSupplierId);

            return new [] {lineItem};
        }

        /// <summary>
        /// Copies each property of the source onto a new line by name through TypeDescriptor. It
        /// then gives the line a new id, the command's action and line type, quantity 1 and the
        /// discount percentage worked out from the control as in GetCustomLineItems.
        /// </summary>
        private LineItem GetLineItemToSave(LineItem sourceLineItem)
        {
            decimal quantity = 1;

            LineItem lineItem = new LineItem();

            var souce = TypeDescriptor.GetProperties(sourceLineItem);

            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(lineItem).Cast<PropertyDescriptor>())
            {
                if (souce[p.Name] != null)
                {
                    p.SetValue(lineItem, souce[p.Name].GetValue(sourceLineItem));
                }
            }

            lineItem.Discount = View.LineItemControl.UnitSell > 0 ? (View.LineItemControl.Discount / Convert.ToDecimal(View.LineItemControl.UnitSell)) * 100 : 0;

            // A new id makes the saved line a separate record rather than the grid record itself.
            lineItem.Id = Guid.NewGuid();
            lineItem.ActionId = CommandInfo.ActionId;
            lineItem.LineItemType = (int)CommandInfo.LineItemType;
            
            lineItem.Quantity = quantity;

            return lineItem;
        }

        private LineItem GetSingleLineItemToSave(LineItem sourceLineItem)
        {
            LineItem lineItem = GetLineItemToSave(sourceLineItem);
            // DataUpdate copies the control's values onto the line after this, so Discount is set
            // back to the computed percentage once it has run.
            decimal? discount = lineItem.Discount;

            //Values from view, as the user left them
            Qualetec.Windows.Common.Utilities.DataUpdate(View.LineItemControl, lineItem);

            lineItem.Discount = discount;
            SetProductSupplier(lineItem, View.LineItemControl.DefaultSupplierId);

            return lineItem;
        }

        private void SetProductSupplier(LineItem lineItem, Guid? supplierId)
        {
            // For these two line types the command's default supplier is used, whatever supplierId
            // was passed.
            if (CommandInfo.LineItemType == TordeMex.LineItemType.PurchaseOrder
                    || CommandInfo.LineItemType == TordeMex.LineItemType.SupplierInvoice)// WDO None 
            {
                lineItem.SupplierId = CommandInfo.DefaultSupplierId;
            }
            else
            {
                lineItem.SupplierId = supplierId;
            }
        }
        #endregion

        #region IDisposable

        protected override void Dispose(bool disposing)
        {
            // Detaches the handlers added in PreparePresenter so the view's grid and mode events
            // no longer reach this presenter, and drops the pending lines.
            if (disposing)
            {
                RemoveEventHandlers();
                lineItems = null;
            }

            base.Dispose(disposing);
        }

        #endregion

    }
}
