/*
 * Line item kinds; CalculateLineItem skips None, KitHeader, TextHeader and both subtotal rows, and
 * calculates the rest.
 */
namespace TordeMex
{
    public enum LineItemSubType
    {
        None = 0,

        Product = 1,

        KitHeader = 2,

        KitChild = 3,

        Custom = 4,

        TextHeader = 5,

        SubtotalHeader = 6,
        
        SubtotalFooter = 7,
        
        PriceBook = 8,
        Error = 9

    }

}
