/*
 * Converts a domain product item into a new DTO.ProductItem filled by
 * Service.Common.Helper.Convert, and returns null for null input; the DTO alias names the target
 * type explicitly.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using DTO = Service.Common.DTO;

    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class ProductItemConverter : IConverter<IProductItem, DTO.ProductItem>
    {
        public DTO.ProductItem Convert(IProductItem source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new DTO.ProductItem();
            Service.Common.Helper.Convert(source, ret);
            return ret;
        }
    }
}
