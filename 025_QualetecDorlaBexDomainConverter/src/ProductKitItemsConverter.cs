/*
 * Lazily converts kit items one by one with ConvertProductKitItem; a null source makes Select
 * throw ArgumentNullException instead of returning null.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class ProductKitItemsConverter : IConverter<IEnumerable<IProductKitItem>, IEnumerable<ProductKitItem>>
    {
        public IEnumerable<ProductKitItem> Convert(IEnumerable<IProductKitItem> source)
        {
            return source.Select(i => i.ConvertProductKitItem());
        }
    }
}
