/*
 * Builds a PaymentTerm DTO by having Service.Common.Helper.Convert copy the domain payment term
 * into a fresh instance; a null source gives null.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PaymentTermConverter : IConverter<IPaymentTerm, PaymentTerm>
    {
        public PaymentTerm Convert(IPaymentTerm source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new PaymentTerm();
            Service.Common.Helper.Convert(source, ret);
            return ret;
        }
    }
}
