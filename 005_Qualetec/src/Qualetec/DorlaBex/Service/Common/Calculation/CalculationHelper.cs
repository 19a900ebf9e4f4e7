/*
 * Pricing and tax arithmetic for line items, with every percentage given as a whole number, such
 * as 15 for 15%. CalculateSellPrice turns a unit cost into a sell price by adding or taking off a
 * margin and then applying a discount. CalculateLineItems passes each item to CalculateLineItem.
 * That method skips header, footer and text rows, sends sale-side items to CalculateLineItemSell
 * and sends the rest to CalculateLineItemCost. Both of those write TaxAmount, and sometimes
 * TaxType, back onto the item, so running them twice on an unchanged item gives the same values.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.DTO;
using System;

namespace Qualetec.DorlaBex.Service.Common.Calculation
{
    
    public static class CalculationHelper
    {
        /// <summary>
        /// Example: unitCost 100, pricingPercentage 20 and discount 10 with CostPlus give margin
        /// 20, price 120, discount 12 and a result of 108. CostLess gives 80, then 72. None, or any
        /// number outside the enum, throws NotSupportedException.
        /// </summary>
        public static decimal CalculateSellPrice(TordeMex.SellPriceType pricingType, decimal pricingPercentage,
                                          decimal unitCost, decimal discount)
        {
            decimal sellPrice = 0;
            
            decimal margin = unitCost*(pricingPercentage/100);
           
            decimal discountAmount = 0;
            switch (pricingType)
            {
                case TordeMex.SellPriceType.CostLess:
                    sellPrice = unitCost - margin - discountAmount;
                    break;
                case TordeMex.SellPriceType.CostPlus:
                    sellPrice = unitCost + margin - discountAmount;
                    break;
                case TordeMex.SellPriceType.FixedSell:
                    break;
                default:
                    throw new NotSupportedException("PricingType");

            }
            // The discount applies to the price after the margin, not to the unit cost.
            discountAmount = sellPrice * (discount/100);
            sellPrice = sellPrice - discountAmount;
            return sellPrice;
            
        }

        /// <summary>
        /// Changes lineItem in place and returns nothing. The sub types listed first leave
        /// TaxAmount and TaxType untouched.
        /// </summary>
        public static void CalculateLineItem(ILineItem lineItem, decimal taxRate)
        {
            switch ((TordeMex.LineItemSubType)lineItem.LineItemSubType)
            {
                case TordeMex.LineItemSubType.None:
                case TordeMex.LineItemSubType.KitHeader:
                case TordeMex.LineItemSubType.SubtotalFooter:
                case TordeMex.LineItemSubType.SubtotalHeader:
                case TordeMex.LineItemSubType.TextHeader:
                    break;
                // Product, KitChild, Custom, PriceBook, Error and any undefined number reach this
                // branch.
                default:
                    switch ((TordeMex.LineItemType)lineItem.LineItemType)
                    {
                        case TordeMex.LineItemType.Quote:
                        case TordeMex.LineItemType.WorkOrder:
                        case TordeMex.LineItemType.Invoice:
                        case TordeMex.LineItemType.QuoteTemplate:
                        case TordeMex.LineItemType.WorkOrderTemplate:
                        case TordeMex.LineItemType.InvoiceTemplate:
                            CalculateLineItemSell(lineItem, taxRate);
                            break;
                        // PurchaseOrder, SupplierInvoice, None and any undefined type are priced
                        // from UnitCost.
                        default:
                            CalculateLineItemCost(lineItem, taxRate);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// An empty list does nothing, and a null list throws when the foreach starts.
        /// </summary>
        public static void CalculateLineItems(IList<LineItem> lineItems, decimal taxRate)
        {
            foreach (var lineItem in lineItems)
                CalculateLineItem(lineItem, taxRate);
        }


        private static void CalculateLineItemSell(ILineItem lineItem, decimal taxRate)
        {
            decimal discountAmount;
            decimal lineAmount;

            // A null UnitSell, Quantity or Discount counts as zero. Example: UnitSell 20, Quantity
            // 5 and Discount 10 give 100, less 10, for a line amount of 90.
            var unitSell = lineItem.UnitSell.GetValueOrDefault()*lineItem.Quantity.GetValueOrDefault();

            discountAmount = unitSell*(lineItem.Discount.GetValueOrDefault()/100);
            lineAmount = unitSell - discountAmount;

            // Inclusive means lineAmount already contains the tax: at taxRate 15, a line amount of
            // 115 splits into 100 and tax of 15.
            if (lineItem.TaxType == (int) TordeMex.TaxType.Inclusive)
            {

                var excludedAmount = lineAmount/(Decimal.One + taxRate/100);
                var taxAmount = lineAmount - excludedAmount;
                lineItem.TaxAmount = taxAmount;
             
            }
            else if (lineItem.TaxType != (int) TordeMex.TaxType.None)
            {
                // Any type other than Inclusive and None, including Default, is rewritten to
                // Taxable. Tax is then added on top, so 100 at 15 gives 15.
                lineItem.TaxType = (int)TordeMex.TaxType.Taxable;
                lineItem.TaxAmount =  lineAmount  * (taxRate / 100);
            }
            else
            {
                // None clears TaxAmount to null instead of setting it to zero.
                lineItem.TaxAmount = null;
            }

        }
        /// <summary>
        /// Follows the same steps as CalculateLineItemSell, but starts from UnitCost instead of
        /// UnitSell.
        /// </summary>
        private static void CalculateLineItemCost(ILineItem lineItem, decimal taxRate)
        {
            decimal discountAmount;
            decimal lineAmount;

            var unitCost = lineItem.UnitCost.GetValueOrDefault() * lineItem.Quantity.GetValueOrDefault();

            discountAmount = unitCost * (lineItem.Discount.GetValueOrDefault() / 100);

            lineAmount = unitCost - discountAmount;


            if (lineItem.TaxType == (int)TordeMex.TaxType.Inclusive)
            {

                var excludedAmount = lineAmount / (Decimal.One + taxRate / 100);
                var taxAmount = lineAmount - excludedAmount;
                lineItem.TaxAmount = taxAmount;

            }
            else if (lineItem.TaxType != (int)TordeMex.TaxType.None)
            {
                lineItem.TaxType = (int)TordeMex.TaxType.Taxable;
                lineItem.TaxAmount = lineAmount * (taxRate / 100);
            }
            else
            {
                lineItem.TaxAmount = null;
            }
        }




    }
}
