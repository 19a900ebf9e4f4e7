/*
 * Converts suppliers in parallel through ConvertSupplier, while AsOrdered preserves their order;
 * the work runs when the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SuppliersConverter : IConverter<IEnumerable<ISupplier>, IEnumerable<Supplier>>
    {
        public IEnumerable<Supplier> Convert(IEnumerable<ISupplier> source)
        {
            return source.AsParallel().AsOrdered().Select(s => s.ConvertSupplier());
        }
    }
}
