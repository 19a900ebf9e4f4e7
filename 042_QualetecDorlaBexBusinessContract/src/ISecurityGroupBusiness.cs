/*
 * Declares operations on roles and security groups: finding user roles and security groups,
 * adding, updating and deleting a role, and updating a user's roles, all through request and
 * response objects.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ISecurityGroupBusiness
    {
        FindUserRoleResponse FindUserRole(FindUserRoleRequest request);
        FindSecurityGroupResponse FindRole(FindSecurityGroupRequest request);
        AddRoleResponse AddRole(AddRoleRequest request);
        UpdateRoleResponse UpdateRole(UpdateRoleRequest request);
        DeleteRoleResponse DeleteRole(DeleteRoleRequest request);
        UpdateUserRoleResponse UpdateUserRole(UpdateUserRoleRequest request);
    }
}
