using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// Proxy for Security Service : implements Interface and acts on behalf of Client.
    /// </summary>
    public class SecurityServiceProxy : ServiceProxyBase<ISecurityChannel>, ISecurityService, ISession
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userSessionId">User's session id</param>
        /// <param name="machineName">Name of the server</param>
        /// <param name="port">Port number</param>
        /// <param name="protocolType">Protocol type http(1), https(2), tcp(3)</param>
        public SecurityServiceProxy(System.Guid userSessionId, string machineName, int port, int protocolType)
            : base(userSessionId, machineName, port, protocolType) { }


        #region ServiceProxyBase Members

        /// <summary>
        /// Returns WebServiceUri of all security related Service Operations.
        /// </summary>
        /// <returns>WebServiceUri of Security Service</returns>
        protected override string GetWebServiceConfig()
        {
            return WebServiceConfiguration.Security_WebService_Uri;
        }

        #endregion

        #region ISecurityService Members
        /// <summary>
        /// Logins user to Securty System.
        /// </summary>
        /// <param name="request">Credentails to login.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public LoginResponse Login(LoginRequest request)
        {
            return Execute<LoginRequest, LoginResponse>(c => c.Login(request), request);
        }

        /// <summary>
        /// Logouts user from the Securty System.
        /// </summary>
        /// <param name="request">User's session id need to logout.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public LogoutResponse Logout(LogoutRequest request)
        {
            return Execute<LogoutRequest, LogoutResponse>(c => c.Logout(request), request);
        }

        /// <summary>
        /// Returns User Credential.
        /// </summary>
        /// <param name="request">Id of the user.</param>
        /// <returns>User Credential Info.</returns>
        public FindUserCredentialResponse FindUser(FindUserCredentialRequest request)
        {
            return Execute<FindUserCredentialRequest, FindUserCredentialResponse>(c => c.FindUser(request), request);
        }

        /// <summary>
        /// Returns User Crendetial Info (Security GroupList) for the User Credential.
        /// </summary>
        /// <param name="request">Id of User Crendetial which contains Security GroupList</param>
        /// <returns>User Crendetial Info</returns>
        public FindUserRoleResponse FindUserRole(FindUserRoleRequest request)
        {
            return Execute<FindUserRoleRequest, FindUserRoleResponse>(c => c.FindUserRole(request), request);
        }

        /// <summary>
        /// Returns Security GroupList Info.
        /// </summary>
        /// <param name="request">Id of the Role</param>
        /// <returns>Security GroupList Info</returns>
        public FindSecurityGroupResponse FindRole(FindSecurityGroupRequest request)
        {
            return Execute<FindSecurityGroupRequest, FindSecurityGroupResponse>(c => c.FindRole(request), request);
        }

        /// <summary>
        /// Saves new User Credential with the list of Security Group.
        /// </summary>
        /// <param name="request">New User Credential with the list of Security Group.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public AddUserResponse AddUser(AddUserRequest request)
        {
            return Execute<AddUserRequest, AddUserResponse>(c => c.AddUser(request), request);
        }

        /// <summary>
        /// Updates User Credential with the list of Security Group.
        /// </summary>
        /// <param name="request">Modified User Credential.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public UpdateUserResponse UpdateUser(UpdateUserRequest request)
        {
            return Execute<UpdateUserRequest, UpdateUserResponse>(c => c.UpdateUser(request), request);
        }

        /// <summary>
        /// Deletes the User Credential and its User Crendetial parents.
        /// </summary>
        /// <param name="request">User's Credentail to delete.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public DeleteUserResponse DeleteUser(DeleteUserRequest request)
        {
            return Execute<DeleteUserRequest, DeleteUserResponse>(c => c.DeleteUser(request), request);
        }

        /// <summary>
        /// Saves new Security GroupList.
        /// </summary>
        /// <param name="request">Request Security GroupList</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public AddRoleResponse AddRole(AddRoleRequest request)
        {
            return Execute<AddRoleRequest, AddRoleResponse>(c => c.AddRole(request), request);
        }

        /// <summary>
        /// Updates Security GroupList.
        /// </summary>
        /// <param name="request">Modified Request Security GroupList.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public UpdateRoleResponse UpdateRole(UpdateRoleRequest request)
        {
            return Execute<UpdateRoleRequest, UpdateRoleResponse>(c => c.UpdateRole(request), request);
        }

        /// <summary>
        /// Deletes Security GroupList.
        /// </summary>
        /// <param name="request">Security GroupList to delete.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public DeleteRoleResponse DeleteRole(DeleteRoleRequest request)
        {
            return Execute<DeleteRoleRequest, DeleteRoleResponse>(c => c.DeleteRole(request), request);
        }

        /// <summary>
        /// Returns Privilege Info.
        /// </summary>
        /// <param name="request">Id of the privilege.</param>
        /// <returns>Privilege Info.</returns>
        public FindPrivilegeResponse FindPrivilege(FindPrivilegeRequest request)
        {
            return Execute<FindPrivilegeRequest, FindPrivilegeResponse>(c => c.FindPrivilege(request), request);
        }

        /// <summary>
        /// Returns Security GroupList Privilege Info.
        /// </summary>
        /// <param name="request">Id of the Security GroupList</param>
        /// <returns>Security GroupList Privilege Info.</returns>
        public FindSecurityGroupPrivilegeRespone FindGroupPrivilege(FindSecurityGroupPrivilegeRequest request)
        {
            return Execute<FindSecurityGroupPrivilegeRequest, FindSecurityGroupPrivilegeRespone>(c => c.FindGroupPrivilege(request), request);
        }

        /// <summary>
        /// Returns true if the user has the privilege.
        /// </summary>
        /// <param name="request">User's Credential and Privilege(e.g. ManageUsers) to check with.</param>
        /// <returns>True if the user has the privilege.</returns>
        public UserHasPrivilegeResponse UserHasPrivilege(UserHasPrivilegeRequest request)
        {
            return Execute<UserHasPrivilegeRequest, UserHasPrivilegeResponse>(c => c.UserHasPrivilege(request), request);
        }

        /// <summary>
        /// Updates Security Group's Privileges.
        /// </summary>
        /// <param name="request">Security GroupList's Privileges to update.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public UpdateSecurityGroupPrivilegeResponse UpdateSecurityGroupPrivilege(UpdateSecurityGroupPrivilegeRequest request)
        {
            return Execute<UpdateSecurityGroupPrivilegeRequest, UpdateSecurityGroupPrivilegeResponse>(c => c.UpdateSecurityGroupPrivilege(request), request);
        }

        /// <summary>
        /// Updates User Credential's GroupList.
        /// </summary>
        /// <param name="request">User Credential's  GroupList to update.</param>
        /// <returns>Sucess or Fail after the operation.</returns>
        public UpdateUserRoleResponse UpdateUserRole(UpdateUserRoleRequest request)
        {
            return Execute<UpdateUserRoleRequest, UpdateUserRoleResponse>(c => c.UpdateUserRole(request), request);
        }

        /// <summary>
        /// Returns Security GroupList User Priviliges Info.
        /// </summary>
        /// <param name="request">UserId of the Security GroupList User Privilege.</param>
        /// <returns>Security GroupList User Priviliges Info.</returns>
        public FindUserPrivilegeResponse FindUserPrivilege(FindUserPrivilegeRequest request)
        {
            return Execute<FindUserPrivilegeRequest, FindUserPrivilegeResponse>(c => c.FindUserPrivilege(request), request);
        }

        #endregion

        #region ISession Members

        /// <summary>
        /// Sets User's Session Id
        /// </summary>
        public System.Guid UserSessionId
        {
            set { this.SessionId = value; }
        }

        #endregion
    }
}
