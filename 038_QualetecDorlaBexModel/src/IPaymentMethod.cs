/*
 * Declares a payment method type that adds no members beyond those of IDomainObject.
 */
namespace Qualetec.DorlaBex.Model
{
    public interface IPaymentMethod : IDomainObject
    {
    }
}
