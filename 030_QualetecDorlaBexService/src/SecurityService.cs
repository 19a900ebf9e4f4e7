/*
 * Exposes sign-in and the management of users, roles and privileges as a per-call WCF service.
 * Login and Logout call UserCredentialBusiness directly, with no session check and no exception
 * handling, the same way CompanyService does. Every other operation is session-checked through
 * BaseService.Execute and forwarded to UserCredentialBusiness, SecurityGroupBusinessService or
 * PrivilegeBusinessService.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Business.Loader;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall: a fresh instance per request, and no fields to carry state.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SecurityService : BaseService, ISecurityService
    {
        /// <summary>
        /// Must stay outside Execute, since Execute rejects any request whose session is not active
        /// and a caller that is logging in has none yet; exceptions here reach WCF unchanged.
        /// </summary>
        public LoginResponse Login(LoginRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Login(request);
        }

        public LogoutResponse Logout(LogoutRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Logout(request);
        }

        #region ISecurityService

        /// <summary>
        /// User records are read and written through UserCredentialBusiness, the same business
        /// service that handles login and the session check.
        /// </summary>
        public FindUserCredentialResponse FindUser(FindUserCredentialRequest request)
        {
            return Execute(r => BusinessServices.UserCredentialBusiness.FindUser(r), request);
        }

        public FindUserRoleResponse FindUserRole(FindUserRoleRequest request)
        {
            return Execute(r => BusinessServices.SecurityGroupBusinessService.FindUserRole(r), request);
        }

        /// <summary>
        /// Exposed as FindRole but typed with security-group request and response classes, and
        /// answered by SecurityGroupBusinessService.
        /// </summary>
        public FindSecurityGroupResponse FindRole(FindSecurityGroupRequest request)
        {
            return Execute(r => BusinessServices.SecurityGroupBusinessService.FindRole(r), request);
        }

        public AddUserResponse AddUser(AddUserRequest request)
        {
            return Execute(r => BusinessServices.UserCredentialBusiness.AddUser(r), request);
        }

        public UpdateUserResponse UpdateUser(UpdateUserRequest request)
        {
            return Execute(r => BusinessServices.UserCredentialBusiness.UpdateUser(r), request);
        }

        public DeleteUserResponse DeleteUser(DeleteUserRequest request)
        {
            return Execute(r => BusinessServices.UserCredentialBusiness.DeleteUser(r), request);
        }

        public AddRoleResponse AddRole(AddRoleRequest request)
        {
            return Execute(r => BusinessServices.SecurityGroupBusinessService.AddRole(r), request);
        }

        public UpdateRoleResponse UpdateRole(UpdateRoleRequest request)
        {
            return Execute(r => BusinessServices.SecurityGroupBusinessService.UpdateRole(r), request);
        }

        public DeleteRoleResponse DeleteRole(DeleteRoleRequest request)
        {
            return Execute(r => BusinessServices.SecurityGroupBusinessService.DeleteRole(r), request);
        }

        public FindPrivilegeResponse FindPrivilege(FindPrivilegeRequest request)
        {
            return Execute(r => BusinessServices.PrivilegeBusinessService.FindPrivilege(r), request);
        }

        public FindSecurityGroupPrivilegeRespone FindGroupPrivilege(FindSecurityGroupPrivilegeRequest request)
        {
            return Execute(r => BusinessServices.PrivilegeBusinessService.FindGroupPrivilege(r), request);
        }

        /// <summary>
        /// Privilege checks are themselves session-checked, so an expired session gets
        /// SessionTimeout rather than an answer about the privilege.
        /// </summary>
        public UserHasPrivilegeResponse UserHasPrivilege(UserHasPrivilegeRequest request)
        {
            return Execute(r => BusinessServices.PrivilegeBusinessService.UserHasPrivilege(r), request);
        }

        public UpdateSecurityGroupPrivilegeResponse UpdateSecurityGroupPrivilege(UpdateSecurityGroupPrivilegeRequest request)
        {
            return Execute(r => BusinessServices.PrivilegeBusinessService.UpdateSecurityGroupPrivilege(r), request);
        }

        /// <summary>
        /// User-role changes go to SecurityGroupBusinessService, while privilege reads and
        /// group-privilege updates go to PrivilegeBusinessService.
        /// </summary>
        public UpdateUserRoleResponse UpdateUserRole(UpdateUserRoleRequest request)
        {
            return Execute(r => BusinessServices.SecurityGroupBusinessService.UpdateUserRole(r), request);
        }

        public FindUserPrivilegeResponse FindUserPrivilege(FindUserPrivilegeRequest request)
        {
            return Execute(r => BusinessServices.PrivilegeBusinessService.FindUserPrivilege(r), request);
        }

        #endregion
    }
}
