/*
 * Holds the zero-based CSV column positions that the supplier import reads for each product value.
 */
namespace Qualetec.Plugins.Supplier
{
    public class ProductField
    {
        /// <summary>
        /// unitDescription is the third argument, so new ProductField(0, 1, 2, 3, 4) reads trade
        /// price from column 3 and buy price from column 4.
        /// </summary>
        public ProductField(int productCode, int productDescription, int unitDescription, int tradePrice, int buyPrice)
        {
            ProductCode = productCode;
            ProductDescription = productDescription;
            TradePrice = tradePrice;
            BuyPrice = buyPrice;
            UnitDescription = unitDescription;
        }

        public int ProductCode { get; set; }

        public int ProductDescription { get; set; }

        public int TradePrice { get; set; }

        public int BuyPrice { get; set; }

        public int UnitDescription { get; set; }
    }
}
