/*
 * Returns a new Supplier DTO populated from the domain supplier by Service.Common.Helper.Convert,
 * or null when no supplier is given.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SupplierConverter : IConverter<ISupplier, Supplier>
    {
        public Supplier Convert(ISupplier source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new Supplier();
            Service.Common.Helper.Convert(source, ret);
            return ret;
        }
    }
}
