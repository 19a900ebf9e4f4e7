/*
 * The kit product detail control holds a smaller field set than the product control: code,
 * description, category, cost, sell price, tax and pricing type. Each of these is marked as a
 * non-key data field, and a method sets the initial focus.
 */
using System;
using System.ComponentModel;

namespace Qualetec.Windows.View.Product {
  public interface IProductKitControl {
    [DataObjectField(false)]
    String ProductCode { get; set; }
    [DataObjectField(false)]
    String ProductDescription { get; set; }
    [DataObjectField(false)]
    Guid CategoryId { get; set; }
    [DataObjectField(false)]
    decimal UnitCost { get; set; }
    [DataObjectField(false)]
    decimal UnitSell { get; set; }
    [DataObjectField(false)]
    Int32 TaxType { get; set; }
    [DataObjectField(false)]
    int PriceTypeId { get; set; }

    void InitialFocus();
  }
}
