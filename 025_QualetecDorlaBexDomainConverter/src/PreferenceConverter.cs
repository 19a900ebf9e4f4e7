/*
 * Creates a Preference DTO and lets Service.Common.Helper.Convert populate it from the domain
 * preference; a null preference is passed back as null.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PreferenceConverter : IConverter<IPreference, Preference>
    {
        public Preference Convert(IPreference source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new Preference();
            Service.Common.Helper.Convert(source, ret);

            return ret;
        }
    }
}
