/*
 * Returns null for a null kit item; otherwise creates a ProductKitItem DTO and lets
 * Service.Common.Helper.Convert copy the source into it.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class ProductKitItemConverter : IConverter<IProductKitItem, ProductKitItem>
    {
        public ProductKitItem Convert(IProductKitItem source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new ProductKitItem();
            Service.Common.Helper.Convert(source, ret);
            return ret;
 
        }
    }
}
