/*
 * A line item's product, pricing, tax and quantity. The pricing events are raised as the user
 * changes the cost, price type, percentage, discount or sell price.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls.Product;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.Presentation.LineItem.Controls
{
    /// <summary>
    /// Only five inputs raise events: cost, price type, percentage, discount and first sell price.
    /// Quantity, the sell 2–4 prices and the other inputs raise none.
    /// </summary>
    public class LineItemControl : FieldControl, ILineItemControl
    {
        private readonly TextBox _code, _description;
        private readonly ComboBox _productType, _taxType, _costing, _priceType, _pricing, _supplier;
        private readonly CategoriesCombo _category;
        private readonly NumericUpDown _quantity, _cost, _percentage, _discount, _sell, _sell2, _sell3, _sell4;
        private readonly CheckBox _addToList;

        public LineItemControl()
        {
            _code = TextField("Product code");
            _description = TextField("Description");
            _category = Field("Category", new CategoriesCombo());
            // The supplier combo starts with no items, only its display and value members. Setup
            // fills it.
            _supplier = Combo("Supplier", null, "SupplierName", "Id");
            _productType = Combo("Product type", EnumItems(typeof(TordeMex.ProductType)));
            _quantity = Number("Quantity");
            _cost = Number("Unit cost");
            _costing = Combo("Costing", EnumItems(typeof(TordeMex.CostingType)));
            _priceType = Combo("Price type", EnumItems(typeof(TordeMex.PriceType)));
            _percentage = Number("Pricing %");
            _sell = Number("Unit sell");
            _sell2 = Number("Unit sell 2");
            _sell3 = Number("Unit sell 3");
            _sell4 = Number("Unit sell 4");
            _discount = Number("Discount");
            _pricing = Combo("Pricing level", EnumItems(typeof(TordeMex.PricingLevel)));
            _taxType = Combo("Tax", EnumItems(typeof(TordeMex.TaxType)));
            _addToList = Check("Add item to product list");
            // ValueChanged and SelectedIndexChanged also fire when these values are set from code,
            // whenever the value really changes. A handler that writes UnitSell therefore raises
            // SellPriceChanged in turn.
            _cost.ValueChanged += (s, e) => Raise(PurchaseChanged);
            _priceType.SelectedIndexChanged += (s, e) => Raise(PricingTypeChanged);
            _percentage.ValueChanged += (s, e) => Raise(PricingPercentageChanged);
            _discount.ValueChanged += (s, e) => Raise(DiscountChanged);
            _sell.ValueChanged += (s, e) => Raise(SellPriceChanged);
        }

        /// <summary>
        /// Each event is null until something subscribes to it; Raise checks for that.
        /// </summary>
        public event EventHandler PurchaseChanged;
        public event EventHandler PricingTypeChanged;
        public event EventHandler PricingPercentageChanged;
        public event EventHandler DiscountChanged;
        public event EventHandler SellPriceChanged;

        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        /// <summary>
        /// Returns null when no category is selected.
        /// </summary>
        public Guid? CategoryId { get { return _category.SelectedValue as Guid?; } set { _category.SelectedValue = value; } }
        // none is set twice: the first can move the list's position back to its top, which selects the first supplier again
        public Guid? DefaultSupplierId { get { return _supplier.SelectedValue as Guid?; } set { _supplier.SelectedIndex = _supplier.SelectedIndex = -1; if (value.HasValue) _supplier.SelectedValue = value.Value; } }
        public string ProductDescription { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// Returns 0 when no product type is selected. The same applies to TaxType and PriceTypeId.
        /// </summary>
        public int ProductType { get { return _productType.SelectedValue as int? ?? 0; } set { _productType.SelectedValue = value; } }
        /// <summary>
        /// Setting any property backed by a NumericUpDown to a value outside that control's
        /// Minimum–Maximum range throws ArgumentOutOfRangeException.
        /// </summary>
        public decimal Discount { get { return _discount.Value; } set { _discount.Value = value; } }
        public int TaxType { get { return _taxType.SelectedValue as int? ?? 0; } set { _taxType.SelectedValue = value; } }
        /// <summary>
        /// The getter returns null when nothing is selected, but the setter turns null into 0. So a
        /// null written here reads back as 0 if the list has an item with value 0.
        /// DefaultPricingLevel works the same way.
        /// </summary>
        public int? CostingType { get { return _costing.SelectedValue as int?; } set { _costing.SelectedValue = value ?? 0; } }
        public decimal PricingTypePercentage { get { return _percentage.Value; } set { _percentage.Value = value; } }
        public decimal UnitSell { get { return _sell.Value; } set { _sell.Value = value; } }
        public decimal UnitSell2 { get { return _sell2.Value; } set { _sell2.Value = value; } }
        public decimal UnitSell3 { get { return _sell3.Value; } set { _sell3.Value = value; } }
        public decimal UnitSell4 { get { return _sell4.Value; } set { _sell4.Value = value; } }
        public int? DefaultPricingLevel { get { return _pricing.SelectedValue as int?; } set { _pricing.SelectedValue = value ?? 0; } }
        public int PriceTypeId { get { return _priceType.SelectedValue as int? ?? 0; } set { _priceType.SelectedValue = value; } }
        public decimal UnitCost { get { return _cost.Value; } set { _cost.Value = value; } }
        public decimal Quantity { get { return _quantity.Value; } set { _quantity.Value = value; } }
        /// <summary>
        /// Disabling the whole control disables every input inside it.
        /// </summary>
        public bool AllowEdit { set { Enabled = value; } }
        /// <summary>
        /// The product code is made read-only rather than disabled, unlike the other Allow…
        /// setters, which use Enabled.
        /// </summary>
        public bool AllowEditProductCode { set { _code.ReadOnly = !value; } }
        public bool AllowEditCostType { set { _costing.Enabled = value; } }
        public bool AllowEditPricingPercentage { set { _percentage.Enabled = value; } }
        public bool EnabledCategory { set { _category.Enabled = value; } }
        public bool EnabledSupplier { set { _supplier.Enabled = value; } }
        /// <summary>
        /// The Display… setters hide only the input and leave its caption label visible.
        /// </summary>
        public bool DisplayCostType { set { _costing.Visible = value; } }
        public bool DisplaySellPricingType { set { _priceType.Visible = value; } }
        public bool DisplaySellPricingPercentage { set { _percentage.Visible = value; } }
        public bool DisplaySellDiscount { set { _discount.Visible = value; } }
        public bool DisplaySellPrice { set { _sell.Visible = value; } }
        public bool DisplaySupplier { set { _supplier.Visible = value; } }
        /// <summary>
        /// Only the background colour shows that a supplier is required; this control does no
        /// checking.
        /// </summary>
        public bool SupplierMandatory { set { _supplier.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Window; } }
        public bool DisplayAutoAddItem { set { _addToList.Visible = value; } }
        public bool AddItemToProductList { get { return _addToList.Checked; } set { _addToList.Checked = value; } }

        /// <summary>
        /// Must run before DefaultSupplierId can select anything, because the supplier list is
        /// empty until now. Both line item forms call it in PrepareView before the base call.
        /// </summary>
        public void Setup()
        {
            _category.Setup();
            var response = DorlaBex.Proxy.Agent.AccountPayableService.FindSupplierSummary(new DorlaBex.Service.Common.Request.FindSupplierSummaryRequest());
            // If the call fails, the supplier list stays empty.
            if (response.Success) _supplier.DataSource = response.Suppliers;
        }

        /// <summary>
        /// Category, product type, tax, costing, price type, pricing level, sell prices 2–4 and the
        /// add-to-list box keep their current values.
        /// </summary>
        public void Clear()
        {
            ProductCode = ProductDescription = string.Empty;
            // Chained assignment sets the properties from right to left. Any that were not already
            // 0 raise PricingPercentageChanged, DiscountChanged, SellPriceChanged and then
            // PurchaseChanged, in that order.
            Quantity = UnitCost = UnitSell = Discount = PricingTypePercentage = 0;
            DefaultSupplierId = null;
        }

        /// <summary>
        /// Sends this control as the sender and EventArgs.Empty, not the inner input's event data.
        /// </summary>
        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
