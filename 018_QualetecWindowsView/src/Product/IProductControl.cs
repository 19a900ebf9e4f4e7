/*
 * Declares the product detail control, which holds the product's code and description, category,
 * barcode, cost and four sell prices, pricing type, unit of measure, supplier, bin location, tax
 * and costing values. Write-only flags show or lock some fields, and a method sets the initial
 * focus. Each data property carries DataObjectField(false), which marks it as a data field that is
 * not a primary key.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.Product {
  public interface IProductControl {
    [DataObjectField(false)]
    String ProductCode { get; set; }
    [DataObjectField(false)]
    String ProductDescription { get; set; }
    [DataObjectField(false)]
    Guid CategoryId { get; set; }
    [DataObjectField(false)]
    String Barcode { get; set; }
    [DataObjectField(false)]
    decimal UnitCost { get; set; }
    [DataObjectField(false)]
    Int32 PriceTypeId { get; set; }
    [DataObjectField(false)]
    decimal PricingTypePercentage { get; set; }
    [DataObjectField(false)]
    decimal UnitSell { get; set; }
    [DataObjectField(false)]
    decimal UnitSell2 { get; set; }
    [DataObjectField(false)]
    decimal UnitSell3 { get; set; }
    [DataObjectField(false)]
    decimal UnitSell4 { get; set; }
    /// <summary>
    /// UnitOfMeasure below stores the unit as a nullable number instead of this string.
    /// </summary>
    [Obsolete("depricated. Use Unit of Measure instead.")]
    [DataObjectField(false)]
    String Unit { get; set; }
    [DataObjectField(false)]
    Int32? UnitOfMeasure { get; set; }
    [DataObjectField(false)]
    String PartNumber { get; set; }
    [DataObjectField(false)]
    Guid DefaultSupplierId { get; set; }
    [DataObjectField(false)]
    String ProductWebsite { get; set; }
    /// <summary>
    /// This property is nullable, so a product may have no bin location.
    /// </summary>
    [DataObjectField(false)]
    Guid? BinLocation { get; set; }
    [DataObjectField(false)]
    Int32 TaxType { get; set; }
    [DataObjectField(false)]
    Int32? CostingType { get; set; }

    bool DisplayCostType { set; }
    bool AllowEditCostType { set; }
    bool AllowEditSupplier { set; }
    bool AllowEditPartNumber { set; }

    void InitialFocus();
  }
}
