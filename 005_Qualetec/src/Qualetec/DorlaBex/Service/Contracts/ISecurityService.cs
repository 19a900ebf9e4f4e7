/*
 * Declares seventeen request-reply WCF operations for login and logout, users, roles, privileges
 * and their assignments. Each takes one request message and returns one response. Several
 * operation names differ from their message types; for example, the role finds use types named for
 * security groups.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface ISecurityService
    {
        /// <summary>
        /// Login and Logout are request-reply operations like the rest: IsOneWay stays false, so
        /// the caller waits for the response.
        /// </summary>
        [OperationContract]
        LoginResponse Login(LoginRequest request);

        [OperationContract]
        LogoutResponse Logout(LogoutRequest request);

        /// <summary>
        /// Exposed as FindUser; its message types are FindUserCredentialRequest and
        /// FindUserCredentialResponse.
        /// </summary>
        [OperationContract]
        FindUserCredentialResponse FindUser(FindUserCredentialRequest request);

        [OperationContract]
        FindUserRoleResponse FindUserRole(FindUserRoleRequest request);

        /// <summary>
        /// Clients call this FindRole, while its messages are FindSecurityGroupRequest and
        /// FindSecurityGroupResponse.
        /// </summary>
        [OperationContract]
        FindSecurityGroupResponse FindRole(FindSecurityGroupRequest request);

        [OperationContract]
        AddUserResponse AddUser(AddUserRequest request);

        [OperationContract]
        UpdateUserResponse UpdateUser(UpdateUserRequest request);

        [OperationContract]
        DeleteUserResponse DeleteUser(DeleteUserRequest request);

        [OperationContract]
        AddRoleResponse AddRole(AddRoleRequest request);

        [OperationContract]
        UpdateRoleResponse UpdateRole(UpdateRoleRequest request);

        [OperationContract]
        DeleteRoleResponse DeleteRole(DeleteRoleRequest request);

        [OperationContract]
        FindPrivilegeResponse FindPrivilege(FindPrivilegeRequest request);

        [OperationContract]
        FindSecurityGroupPrivilegeRespone FindGroupPrivilege(FindSecurityGroupPrivilegeRequest request);

        /// <summary>
        /// UserHasPrivilege has its own message pair, distinct from those of FindUserPrivilege and
        /// FindGroupPrivilege.
        /// </summary>
        [OperationContract]
        UserHasPrivilegeResponse UserHasPrivilege(UserHasPrivilegeRequest request);

        [OperationContract]
        UpdateSecurityGroupPrivilegeResponse UpdateSecurityGroupPrivilege(UpdateSecurityGroupPrivilegeRequest request);

        [OperationContract]
        UpdateUserRoleResponse UpdateUserRole(UpdateUserRoleRequest request);

        [OperationContract]
        FindUserPrivilegeResponse FindUserPrivilege(FindUserPrivilegeRequest request);
    }
}
