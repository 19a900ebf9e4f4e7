/*
 * Line item editing control built on product pricing and data binding. Product, category,
 * supplier, description, type, discount, tax, costing, pricing and quantity fields are marked as
 * non-key data fields. The Allow, Enabled, Display and SupplierMandatory switches are write-only.
 * AddItemToProductList can be read back, and Clear is declared for resetting.
 */
using System;
using System.ComponentModel;
using Qualetec.Windows.View.Product;
using Qualetec.Windows.Interfaces;


namespace Qualetec.Windows.View.LineItem
{

    public interface ILineItemControl : IProductPricingControl, IControlDataBinding
    {
        [DataObjectField(false)]
        string ProductCode { get; set; }
        [DataObjectField(false)]
        Guid? CategoryId { get; set; }
        [DataObjectField(false)]
        Guid? DefaultSupplierId { get; set; }
        [DataObjectField(false)]
        string ProductDescription { get; set; }
        [DataObjectField(false)]
        int ProductType { get; set; }
        [DataObjectField(false)]
        decimal Discount { get; set; }
        [DataObjectField(false)]
        int TaxType { get; set; }
        /// <summary>
        /// CostingType and DefaultPricingLevel are nullable and can hold no value, while
        /// ProductType, TaxType and PriceTypeId are plain ints.
        /// </summary>
        [DataObjectField(false)]
        int? CostingType { get; set; }
        [DataObjectField(false)]
        decimal PricingTypePercentage { get; set; }
        [DataObjectField(false)]
        decimal UnitSell { get; set; }
        [DataObjectField(false)]
        int? DefaultPricingLevel { get; set; }
        [DataObjectField(false)]
        int PriceTypeId { get; set; }
        [DataObjectField(false)]
        decimal UnitCost { get; set; }
        [DataObjectField(false)]
        decimal Quantity { get; set; }
        bool AllowEdit { set; }
        bool AllowEditProductCode { set; }
        bool AllowEditCostType { set; }
        bool EnabledCategory { set; }
        bool EnabledSupplier { set; }
        bool DisplayCostType { set; }
        bool DisplaySellPricingType { set; }
        bool DisplaySellPricingPercentage { set; }
        bool DisplaySellDiscount { set; }
        bool DisplaySellPrice { set; }
        bool DisplaySupplier { set; }
        bool SupplierMandatory { set; }
        bool DisplayAutoAddItem { set; }
        /// <summary>
        /// The only flag in this group with a getter, so its value can be read back.
        /// </summary>
        bool AddItemToProductList { get; set; }
        void Clear();
    }
}
