/*
 * Turns one domain license into a new License DTO whose fields are filled by
 * Service.Common.Helper.Convert; a null source returns null.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class LicenseConverter : IConverter<ILicense, License>
    {
        public License Convert(ILicense source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new License();
            Service.Common.Helper.Convert<ILicense, License>(source, ret);

            return ret;
        }
    }
}
