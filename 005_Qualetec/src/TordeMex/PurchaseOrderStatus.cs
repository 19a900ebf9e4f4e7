/*
 * Purchase order states from Open through Billed, plus Voided.
 */
namespace TordeMex
{
    public enum PurchaseOrderStatus
    {
        None = 0,

        Open = 1,

        InProgress = 2,

        Sent = 3,

        Received = 4,

        Billed = 5,

        Voided = 6
    }

}
