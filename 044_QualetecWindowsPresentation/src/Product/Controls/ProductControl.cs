/*
 * The details and prices of a stock or non-stock product.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls.Product;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    public class ProductControl : FieldControl, IProductControl
    {
        private readonly TextBox _code, _description, _barcode, _partNumber, _website;
        private readonly NumericUpDown _unitCost, _percentage, _sell, _sell2, _sell3, _sell4;
        private readonly ComboBox _priceType, _taxType, _costingType;
        private readonly CategoriesCombo _category;
        private readonly LocationsCombo _location;

        /// <summary>
        /// Each helper call adds one labelled input and returns it for the matching field. The
        /// price, tax and costing combos are filled from TordeMex enums through EnumItems. The
        /// category and location combos have their own Setup, which Setup below calls.
        /// </summary>
        public ProductControl()
        {
            _code = TextField("Product code");
            _description = TextField("Description");
            _category = Field("Category", new CategoriesCombo());
            _barcode = TextField("Barcode");
            _partNumber = TextField("Part number");
            _unitCost = Number("Unit cost");
            _priceType = Combo("Price type", EnumItems(typeof(TordeMex.SellPriceType)));
            _percentage = Number("Pricing %");
            _sell = Number("Unit sell");
            _sell2 = Number("Unit sell 2");
            _sell3 = Number("Unit sell 3");
            _sell4 = Number("Unit sell 4");
            _taxType = Combo("Tax type", EnumItems(typeof(TordeMex.TaxType)));
            _costingType = Combo("Costing type", EnumItems(typeof(TordeMex.CostingType)));
            _website = TextField("Website");
            _location = Field("Bin location", new LocationsCombo());
        }

        public string ProductCode { get { return _code.Text; } set { _code.Text = value; } }
        public string ProductDescription { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// A null CategoryId on the combo is returned as Guid.Empty, so "no category" and an empty
        /// id read the same.
        /// </summary>
        public Guid CategoryId { get { return _category.CategoryId ?? Guid.Empty; } set { _category.CategoryId = value; } }
        public string Barcode { get { return _barcode.Text; } set { _barcode.Text = value; } }
        /// <summary>
        /// NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the control's
        /// Minimum–Maximum range. This applies to every number setter here.
        /// </summary>
        public decimal UnitCost { get { return _unitCost.Value; } set { _unitCost.Value = value; } }
        /// <summary>
        /// Returns 0 whenever SelectedValue is not a boxed int. For example, with nothing selected
        /// SelectedValue is null and the getter gives 0.
        /// </summary>
        public int PriceTypeId { get { return _priceType.SelectedValue is int ? (int)_priceType.SelectedValue : 0; } set { _priceType.SelectedValue = value; } }
        public decimal PricingTypePercentage { get { return _percentage.Value; } set { _percentage.Value = value; } }
        public decimal UnitSell { get { return _sell.Value; } set { _sell.Value = value; } }
        public decimal UnitSell2 { get { return _sell2.Value; } set { _sell2.Value = value; } }
        public decimal UnitSell3 { get { return _sell3.Value; } set { _sell3.Value = value; } }
        public decimal UnitSell4 { get { return _sell4.Value; } set { _sell4.Value = value; } }
        /// <summary>
        /// Unit, UnitOfMeasure and DefaultSupplierId have no input on this control. They only keep
        /// what the caller sets so that it can be read back.
        /// </summary>
        public string Unit { get; set; }
        public int? UnitOfMeasure { get; set; }
        public string PartNumber { get { return _partNumber.Text; } set { _partNumber.Text = value; } }
        public Guid DefaultSupplierId { get; set; }
        public string ProductWebsite { get { return _website.Text; } set { _website.Text = value; } }
        public Guid? BinLocation { get { return _location.LocationId; } set { _location.LocationId = value; } }
        public int TaxType { get { return _taxType.SelectedValue is int ? (int)_taxType.SelectedValue : 0; } set { _taxType.SelectedValue = value; } }
        /// <summary>
        /// Unlike TaxType, a missing selection reads as null here. Setting null selects value 0
        /// instead, so writing null reads back as 0 if the list has an item with value 0.
        /// </summary>
        public int? CostingType { get { return _costingType.SelectedValue as int?; } set { _costingType.SelectedValue = value ?? 0; } }
        /// <summary>
        /// DisplayCostType shows or hides the costing combo, and AllowEditCostType enables or
        /// disables it; both are write-only.
        /// </summary>
        public bool DisplayCostType { set { _costingType.Visible = value; } }
        public bool AllowEditCostType { set { _costingType.Enabled = value; } }
        public bool AllowEditSupplier { set; private get; }
        /// <summary>
        /// The flag is inverted onto ReadOnly: false leaves the part number visible and enabled but
        /// not editable.
        /// </summary>
        public bool AllowEditPartNumber { set { _partNumber.ReadOnly = !value; } }

        /// <summary>
        /// Loads the two lookup combos through their own Setup. ProductForm calls this from
        /// PrepareView before running the base preparation.
        /// </summary>
        public void Setup()
        {
            _category.Setup();
            _location.Setup();
        }

        /// <summary>
        /// Focus starts on the description, not the product code, even though the code is the first
        /// field.
        /// </summary>
        public void InitialFocus()
        {
            _description.Focus();
        }
    }
}
