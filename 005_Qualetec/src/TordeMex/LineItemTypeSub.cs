/*
 * Five line kinds take LineItemSubType values, for example Comment as TextHeader and QuoteHeader
 * as SubtotalHeader.
 */
namespace TordeMex
{
    public enum LineItemTypeSub
    {
        Item = LineItemSubType.Custom,
        Comment = LineItemSubType.TextHeader,
        QuoteHeader = LineItemSubType.SubtotalHeader,
        QuoteFooter = LineItemSubType.SubtotalFooter,
        Error = LineItemSubType.Error
    }
}
