/*
 * Which payment date a filter uses: created, updated or payment.
 */
namespace TordeMex
{
    public enum PaymentFilterDate
    {
        CreatedDate = 0,

        UpdatedDate = 1,

        PaymentDate = 2
    }

}
