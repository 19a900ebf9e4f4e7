/*
 * Converts product items in parallel through ConvertProductItem; AsOrdered returns the
 * DTO.ProductItem values in source order, and nothing runs until the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Linq;
    using System.Collections.Generic;
    using DTO = Service.Common.DTO;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class ProductItemsConverter : IConverter<IEnumerable<IProductItem>, IEnumerable<DTO.ProductItem>>
    {
        public IEnumerable<DTO.ProductItem> Convert(IEnumerable<IProductItem> source)
        {
            return source.AsParallel().AsOrdered().Select(pi => pi.ConvertProductItem());
        }
    }
}
