/*
 * Builds a ProductInventoryItem DTO filled by Service.Common.Helper.Convert, and returns null for
 * null input.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class ProductInventoryConverter : IConverter<IProductInventoryItem, ProductInventoryItem>
    {
        public ProductInventoryItem Convert(IProductInventoryItem source)
        {
            if (source == null)
            {
                return null;
            }

            // The as-cast yields null for any source that is not a ProductItem, and that value is
            // what gets passed on.
            var item = source as ProductItem;
            var ret = new ProductInventoryItem();
            Service.Common.Helper.Convert(item, ret);
            return ret;
        }
    }
}
