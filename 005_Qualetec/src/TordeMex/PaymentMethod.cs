/*
 * Ways a payment is made, numbered from 1 with no zero member.
 */
namespace TordeMex
{
    public enum PaymentMethod
    {
        Cash = 1,

        Eftpos = 2,

        CreditCard = 3,

        Cheque = 4,

        DirectCredit = 5,

        DebitCard = 6,

        BankTransfer = 7
    }

}
