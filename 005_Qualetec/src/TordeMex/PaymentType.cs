/*
 * Payment direction; Received and Receive are other names for In, and Paid, Payment, Sent and
 * Supplier for Out.
 */
namespace TordeMex
{
    public enum PaymentType
    {
        None = 0,

        In = 1,

        Out = 2,
        Received = In, Receive = In, Paid = Out, Payment = Out, Sent = Out, Supplier = Out,
        OutStandingCreditNote = 3
    }

}
