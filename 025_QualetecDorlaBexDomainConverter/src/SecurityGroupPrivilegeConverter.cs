/*
 * Converts a security group privilege link into a SecurityGroupPrevilege DTO holding its three
 * ids, or returns null for null input.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SecurityGroupPrivilegeConverter : IConverter<ISecurityGroupPrevilege, SecurityGroupPrevilege>
    {
        public SecurityGroupPrevilege Convert(ISecurityGroupPrevilege source)
        {
            if (source == null)
            {
                return null;
            }

            // The property names use the Previlege and SecurityGroupd spellings, which are the
            // same on the source and target types.
            return new SecurityGroupPrevilege
                       {
                           Id = source.Id, 
                           PrevilegeId = source.PrevilegeId, 
                           SecurityGroupdId = source.SecurityGroupdId, 
                       };
        }
    }
}
