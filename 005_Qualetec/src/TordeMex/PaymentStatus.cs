/*
 * Payment states; Approved is another name for Applied, value 1.
 */
namespace TordeMex
{
    public enum PaymentStatus
    {
        None = 0,

        Applied = 1,
        Approved = Applied,
        Pending = 2
    }

}
