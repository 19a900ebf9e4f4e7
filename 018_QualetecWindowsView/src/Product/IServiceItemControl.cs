/*
 * Declares the service item detail control, which repeats the product control's pricing, unit of
 * measure, supplier, tax and costing fields. It has no barcode, part number, website or bin
 * location. Each data property is marked as a non-key data field, and two write-only flags show or
 * lock the costing type.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.Product {
  public interface IServiceItemControl {
    [DataObjectField(false)]
    String ProductCode { get; set; }
    [DataObjectField(false)]
    String ProductDescription { get; set; }
    [DataObjectField(false)]
    Guid CategoryId { get; set; }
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
    /// This property is nullable, so a service item may have no unit chosen.
    /// </summary>
    [DataObjectField(false)]
    Int32? UnitOfMeasure { get; set; }
    [DataObjectField(false)]
    Guid DefaultSupplierId { get; set; }
    [DataObjectField(false)]
    Int32 TaxType { get; set; }
    [DataObjectField(false)]
    Int32? CostingType { get; set; }

    bool DisplayCostType { set; }
    bool AllowEditCostType { set; }

    void InitialFocus();
  }
}
