/*
 * Maps a concrete UserRole domain object, not a model interface, onto a UserSecurityGroup DTO, and
 * returns null for null input.
 */
namespace Qualetec.DorlaBex.DomainConverter
{
    using UserRole = Qualetec.DorlaBex.Domain.DomainObjects.UserRole;
    using Qualetec.DorlaBex.Service.Common.DTO;

    public class UserRoleConverter : IConverter<UserRole, UserSecurityGroup>
    {
        public UserSecurityGroup Convert(UserRole source)
        {
            if (source == null)
            {
                return null;
            }

            // Id, Description, Name, SecurityGroupId and UserId are copied one to one, so the DTO
            // keeps both the user id and the group id of the role.
            return new UserSecurityGroup
                       {
                           Id = source.Id, 
                           Description = source.Description, 
                           Name = source.Name, 
                           SecurityGroupId = source.SecurityGroupId, 
                           UserId = source.UserId, 
                       };
        }
    }
}
