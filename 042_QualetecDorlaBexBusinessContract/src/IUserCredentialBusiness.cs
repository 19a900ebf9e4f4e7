/*
 * Declares user and session operations: finding users, logging in and out, adding, updating and
 * deleting a user, listing all active sessions and checking whether a session is active.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IUserCredentialBusiness
    {
        FindUserCredentialResponse FindUser(FindUserCredentialRequest request);
        LoginResponse Login(LoginRequest request);
        LogoutResponse Logout(LogoutRequest request);
        AddUserResponse AddUser(AddUserRequest request);
        UpdateUserResponse UpdateUser(UpdateUserRequest request);
        DeleteUserResponse DeleteUser(DeleteUserRequest request);
        GetActiveSessionsResponse GetAllActiveSessions(GetActiveSessionsRequest request);
        SessionActiveResponse CheckSessionActive(SessionActiveRequest request);
    }
}
