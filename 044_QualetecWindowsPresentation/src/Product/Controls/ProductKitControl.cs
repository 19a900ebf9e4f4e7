/*
 * The details and prices of a kit product.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    public class ProductKitControl : FieldControl, IProductKitControl
    {
        private readonly TextBox _code, _description;
        private readonly NumericUpDown _unitCost, _sell;
        private readonly ComboBox _priceType, _taxType;

        /// <summary>
        /// A kit has fields for code, description, cost, price type, one sell price and tax type
        /// only. It has no pricing percentage, extra sell prices, costing type or location.
        /// </summary>
        public ProductKitControl()
        {
            _code = TextField("Kit code");
            _description = TextField("Description");
            _unitCost = Number("Unit cost");
            _priceType = Combo("Price type", EnumItems(typeof(TordeMex.SellPriceType)));
            _sell = Number("Unit sell");
            _taxType = Combo("Tax type", EnumItems(typeof(TordeMex.TaxType)));
        }

        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        public string ProductDescription { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// The category has no input here; the value the caller sets is kept and returned
        /// unchanged.
        /// </summary>
        public Guid CategoryId { get; set; }
        public decimal UnitCost { get { return _unitCost.Value; } set { _unitCost.Value = value; } }
        public decimal UnitSell { get { return _sell.Value; } set { _sell.Value = value; } }
        /// <summary>
        /// Both combo getters return 0 when SelectedValue is not an int, for example when nothing
        /// is selected.
        /// </summary>
        public int TaxType { get { return _taxType.SelectedValue is int ? (int)_taxType.SelectedValue : 0; } set { _taxType.SelectedValue = value; } }
        public int PriceTypeId { get { return _priceType.SelectedValue is int ? (int)_priceType.SelectedValue : 0; } set { _priceType.SelectedValue = value; } }

        /// <summary>
        /// The description gets the first focus, as in the product and service item controls.
        /// </summary>
        public void InitialFocus()
        {
            _description.Focus();
        }
    }
}
