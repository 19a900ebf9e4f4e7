/*
 * Exposes the payment term grid as PaymentGrid and declares no search fields.
 */
namespace Qualetec.Windows.View.PaymentTerm
{
    public interface IFindPaymentTermControl
    {
        IPaymentTermGrid PaymentGrid { get; }
    }
}
