/*
 * Turns a domain user credential into a UserCredential DTO filled by
 * Service.Common.Helper.Convert; a null credential gives null.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class UserConverter : IConverter<IUserCredential, UserCredential>
    {
        public UserCredential Convert(IUserCredential source)
        {
            if (source == null)
            {
                return null;
            }

            var ret = new UserCredential();
            Service.Common.Helper.Convert(source, ret);

            return ret;
        }
    }
}
