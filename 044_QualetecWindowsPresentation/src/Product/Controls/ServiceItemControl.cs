/*
 * The details and prices of a service item.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    public class ServiceItemControl : FieldControl, IServiceItemControl
    {
        private readonly TextBox _code, _description;
        private readonly NumericUpDown _unitCost, _percentage, _sell, _sell2, _sell3, _sell4;
        private readonly ComboBox _priceType, _taxType, _costingType;

        /// <summary>
        /// Builds the same price fields as ProductControl, but without barcode, part number,
        /// website, category and bin location. The three combos list TordeMex enum members through
        /// EnumItems.
        /// </summary>
        public ServiceItemControl()
        {
            _code = TextField("Service code");
            _description = TextField("Description");
            _unitCost = Number("Unit cost");
            _priceType = Combo("Price type", EnumItems(typeof(TordeMex.SellPriceType)));
            _percentage = Number("Pricing %");
            _sell = Number("Unit sell");
            _sell2 = Number("Unit sell 2");
            _sell3 = Number("Unit sell 3");
            _sell4 = Number("Unit sell 4");
            _taxType = Combo("Tax type", EnumItems(typeof(TordeMex.TaxType)));
            _costingType = Combo("Costing type", EnumItems(typeof(TordeMex.CostingType)));
        }

        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        public string ProductDescription { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// CategoryId, UnitOfMeasure and DefaultSupplierId have no field on screen. They only hold
        /// the values the caller sets so that they can be read back.
        /// </summary>
        public Guid CategoryId { get; set; }
        public decimal UnitCost { get { return _unitCost.Value; } set { _unitCost.Value = value; } }
        /// <summary>
        /// Returns 0 when SelectedValue is not a boxed int, for example when nothing is selected.
        /// </summary>
        public int PriceTypeId { get { return _priceType.SelectedValue is int ? (int)_priceType.SelectedValue : 0; } set { _priceType.SelectedValue = value; } }
        /// <summary>
        /// The percentage and the four sell prices are separate NumericUpDowns. Nothing here
        /// derives one from another, so any pricing based on the percentage happens outside this
        /// control.
        /// </summary>
        public decimal PricingTypePercentage { get { return _percentage.Value; } set { _percentage.Value = value; } }
        public decimal UnitSell { get { return _sell.Value; } set { _sell.Value = value; } }
        public decimal UnitSell2 { get { return _sell2.Value; } set { _sell2.Value = value; } }
        public decimal UnitSell3 { get { return _sell3.Value; } set { _sell3.Value = value; } }
        public decimal UnitSell4 { get { return _sell4.Value; } set { _sell4.Value = value; } }
        public int? UnitOfMeasure { get; set; }
        public Guid DefaultSupplierId { get; set; }
        public int TaxType { get { return _taxType.SelectedValue is int ? (int)_taxType.SelectedValue : 0; } set { _taxType.SelectedValue = value; } }
        /// <summary>
        /// Reads null when nothing or a non-int is selected. Writing null selects the item with
        /// value 0, so it reads back as 0 when such an item exists.
        /// </summary>
        public int? CostingType { get { return _costingType.SelectedValue as int?; } set { _costingType.SelectedValue = value ?? 0; } }
        /// <summary>
        /// Both switches are write-only: one hides or shows the costing combo, the other enables or
        /// disables it.
        /// </summary>
        public bool DisplayCostType { set { _costingType.Visible = value; } }
        public bool AllowEditCostType { set { _costingType.Enabled = value; } }

        public void InitialFocus()
        {
            _description.Focus();
        }
    }
}
