/*
 * Maps a domain security group onto a new SecurityGroup DTO by copying Id, Name, Description and
 * IsActive; a null group maps to null.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class SecurityGroupConverter : IConverter<ISecurityGroup, SecurityGroup>
    {
        public SecurityGroup Convert(ISecurityGroup source)
        {
            if (source == null)
            {
                return null;
            }

            // IsActive is copied as it is, so inactive groups are converted too.
            return new SecurityGroup
                       {
                           Id = source.Id, 
                           Name = source.Name, 
                           Description = source.Description, 
                           IsActive = source.IsActive
                       };
        }
    }
}
