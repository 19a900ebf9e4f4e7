/*
 * Converts payment terms in parallel with ConvertPaymentTerm, and AsOrdered keeps source order;
 * conversion runs only when the result is enumerated, but a null source throws at once.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PaymentTermsConverter : IConverter<IEnumerable<IPaymentTerm>, IEnumerable<PaymentTerm>>
    {
        public IEnumerable<PaymentTerm> Convert(IEnumerable<IPaymentTerm> source)
        {
            return source.AsParallel().AsOrdered().Select(p => p.ConvertPaymentTerm());
        }
    }
}
