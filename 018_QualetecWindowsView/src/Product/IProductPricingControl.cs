/*
 * The bindable pricing control holds cost, pricing type and percentage, discount and four sell
 * prices. It raises change events for purchase, pricing type, percentage, discount and sell price,
 * and takes a write-only flag that enables editing the percentage.
 */
using System;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Product {
  public interface IProductPricingControl : IControlDataBinding {
    event EventHandler PurchaseChanged;
    event EventHandler PricingTypeChanged;
    event EventHandler PricingPercentageChanged;
    event EventHandler DiscountChanged;
    event EventHandler SellPriceChanged;

    decimal UnitCost { get; set; }
    Int32 PriceTypeId { get; set; }
    decimal Discount { get; set; }
    decimal PricingTypePercentage { get; set; }
    decimal UnitSell { get; set; }
    decimal UnitSell2 { get; set; }
    decimal UnitSell3 { get; set; }
    decimal UnitSell4 { get; set; }

    bool AllowEditPricingPercentage { set; }
  }
}
