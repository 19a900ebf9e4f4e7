/*
 * Which quote date a filter uses: created, updated, quote, delivery or expiry.
 */
namespace TordeMex
{
    public enum QuoteFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        QuoteDate = 2,

        DeliveryDate = 3,

        ExpiryDate = 4
    }

}
