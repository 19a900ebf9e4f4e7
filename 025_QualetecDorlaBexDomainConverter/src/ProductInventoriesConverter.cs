/*
 * Lazily maps product inventory items to DTOs by calling ConvertProductInventory on each element,
 * in order and one at a time, when the result is enumerated.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using System.Collections.Generic;
    using System.Linq;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class ProductInventoriesConverter : IConverter<IEnumerable<IProductInventoryItem>, IEnumerable<ProductInventoryItem>>
    {
        public IEnumerable<ProductInventoryItem> Convert(IEnumerable<IProductInventoryItem> source)
        {
            return source.Select(o => o.ConvertProductInventory());
        }
    }
}
