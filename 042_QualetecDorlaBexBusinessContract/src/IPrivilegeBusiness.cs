/*
 * Declares privilege operations: listing privileges, those of a security group or of a user,
 * checking whether a user holds a privilege, and updating a security group's privileges.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IPrivilegeBusiness
    {
        FindPrivilegeResponse FindPrivilege(FindPrivilegeRequest request);
        FindSecurityGroupPrivilegeRespone FindGroupPrivilege(FindSecurityGroupPrivilegeRequest request);
        FindUserPrivilegeResponse FindUserPrivilege(FindUserPrivilegeRequest request);
        UserHasPrivilegeResponse UserHasPrivilege(UserHasPrivilegeRequest request);
        UpdateSecurityGroupPrivilegeResponse UpdateSecurityGroupPrivilege(UpdateSecurityGroupPrivilegeRequest request);
    }
}
