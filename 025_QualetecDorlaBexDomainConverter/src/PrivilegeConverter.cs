/*
 * Returns null for a null privilege; otherwise returns a new Privilege DTO with Id, Name and
 * PrivilegeId copied straight from the source.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class PrivilegeConverter : IConverter<IPrivilege, Privilege>
    {
        public Privilege Convert(IPrivilege source)
        {
            if (source == null)
            {
                return null;
            }

            return new Privilege
                       {
                           Id = source.Id, 
                           Name = source.Name, 
                           PrivilegeId = source.PrivilegeId, 
                       };
        }
    }
}
