/*
 * Handles login, logout, session checks and user add/update/delete on top of the shared
 * Repositories. Login checks the request, honours a background-disabled flag that only an Admin
 * session type gets past, rejects inactive users, validates the first stored license, allows one
 * session per user and session type, then counts non-administrator sessions against that license's
 * unit count before creating a session. Add, update and delete first validate the caller's session
 * through SessionHelper, then stage their changes in a UnitOfWork bound to that session and commit
 * once. Deletion stages removal of the user's security group links together with the user.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using TordeMex;
using UserCredential = Qualetec.DorlaBex.Domain.DomainObjects.UserCredential;

namespace Qualetec.DorlaBex.Business
{
    public class UserCredentialBusiness : IUserCredentialBusiness
    {
        public FindUserCredentialResponse FindUser(FindUserCredentialRequest request)
        {
            // The repository result is passed through unchanged; its Records are converted to
            // service DTOs and the response always reports success, even when no user matches.
            var users = Repositories.UserCredentialRepository.FindUser(request);
		    return new FindUserCredentialResponse() { 
                 Success = true, 
                 Users = Helper.Convert<IUserCredential, Service.Common.DTO.UserCredential>(users.Records).ToArray(),
                  };
        }

       public LoginResponse Login(LoginRequest request)
        {
           if (request == null)
           {
               throw new ArgumentNullException("request");
           }

           if (string.IsNullOrWhiteSpace(request.UserName))
           {
               throw new ArgumentNullException("user name cannot be null");
           }

           if (string.IsNullOrWhiteSpace(request.Password))
           {
               throw new ArgumentNullException("password cannot be null");
           }

           // While the background application is disabled, only an Admin session type may
           // continue; any other type gets ApplicationDisabled back without the credentials being
           // looked up.
           if (ServiceLoader.ServiceSessionData.BackgroundApplicationDisabled)
           {
               if (request.SessionType != (int)SessionType.Admin)
               {
                   return new LoginResponse()
                   {
                       Success = false,
                       ValidationResult = LicenseValidationType.ApplicationDisabled,
                   };
               }
               // The flag is reset here, before the credentials are checked, so an Admin attempt
               // re-enables the application even if the login then fails.
               ServiceLoader.ServiceSessionData.BackgroundApplicationDisabled = false;
           }

           var user = Repositories.UserCredentialRepository.GetLoginUser(request);
           // Stays empty unless a session is actually created further down.
           var sessionid = Guid.Empty;
           if (user != null)
           {
               if (!user.IsActive)
               {
                   return new LoginResponse()
                   {
                       Success = false,
                       Message = "InActive"
                   };
               }

               ILicenseBusiness licenseBusiness = new LicenseBusiness();
               // An empty request is passed, so every stored license is returned; only the first
               // one is used below.
               var licenseList = Repositories.LicenseRepository.FindLicense(new FindLicenseRequest() {  }).Records;

               var loginResponse = new LoginResponse()
               {
                   Success = true,
                   ValidationResult = LicenseValidationType.Valid,
               };

               // With no license the response is marked failed but still reaches the final return,
               // so no session is created and the caller gets UnknownWrongLicense.
               if (!licenseList.Any())
               {
                   loginResponse.Success = false;
                   loginResponse.Message = "No license found";
                   loginResponse.ValidationResult = LicenseValidationType.UnknownWrongLicense;
               }
               else
               {
                   // The list is known to be non-empty here, so FirstOrDefault returns a real
                   // license.
                   var licenseResponse = licenseBusiness.ValidateLicense(new ValidateLicenseRequest()
                   {
                       License = licenseList.FirstOrDefault().ConvertLicense()
                   });
                   if (!licenseResponse.Success)
                   {
                       return new LoginResponse()
                       {
                           Success = false,
                           ValidationResult = licenseResponse.ValidationType,
                           Message = licenseResponse.Message
                       };
                   }

                   #region Reject if already logged In
                   // Every session is loaded and filtered in memory for one with this user's id
                   // and the requested session type.
                   var currentSession = Repositories.SessionRepository.Find().FirstOrDefault(s => s.UserId.Equals(user.Id) && s.SessionType == request.SessionType);
                   if (currentSession != null)
                   {
                       if( request.ForceLogoutPreviousSession)
                       {
                            // With ForceLogoutPreviousSession set, the existing session is
                            // released through Logout and the login carries on; otherwise the
                            // attempt is rejected with AlreadyLoggedIn.
                            Logout(new LogoutRequest() {SessionId = currentSession.Id});
                       }
                       else
                       {
                           return new LoginResponse()
                           {
                               Success = false,
                               ValidationResult = LicenseValidationType.AlreadyLoggedIn
                           };
                       }
                   }
                   #endregion

                   // Runs after the duplicate check, so it releases any remaining sessions of this
                   // user and type, and they drop out of the count taken below.
                   ClearActiveSession(user, (SessionType)request.SessionType);

                   var activeSessions = Repositories.SessionRepository.GetSessions(Guid.Empty);

                   // Sessions of the Administrator session type do not count toward the license
                   // limit.
                   var currentlyActive = activeSessions.Where(s => !s.SessionType.Equals((int)SessionType.Administrator));
                   // Users of the Administrator user type skip the limit check entirely.
                   if (user.UserTypeId != (int)UserType.Administrator)
                   {
                      // The new session is counted as well; with NumberOfUnit 5 and 5 counted
                      // sessions, 5 + 1 > 5 rejects the login, while 4 counted sessions would let
                      // it through.
                      if (currentlyActive.Count() + 1 > licenseList.FirstOrDefault().NumberOfUnit)
                      {
                          return (new LoginResponse()
                          {
                              Success = false,
                              ValidationResult = LicenseValidationType.LicenseUserLimitexceeded,
                              Message = string.Format("You have exeeded the limit permitted by the license.{0}The following users are currently logged in {1}", Environment.NewLine, string.Join(",", activeSessions.Select(s => s.UserFullName)))
                          });

                      }
                   }
                   
                   // The Valid result set at creation is replaced with whatever the license
                   // validation reported.
                   loginResponse.Message = licenseResponse.Message;
                   loginResponse.ValidationResult = licenseResponse.ValidationType;
                   sessionid = StartApplicationSession(user, request);
                   loginResponse.SessionId = sessionid;
                   loginResponse.User = user.ConvertUser();
               }
               return loginResponse;
           }
           return new LoginResponse()
           {
               Success = false,
               Message = "Invalid login"
           };
        }
       
        public LogoutResponse Logout(LogoutRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // An empty id is rejected before the repository is called.
            if (request.SessionId == Guid.Empty)
            {
                throw new ArgumentNullException("SessionId");
            }

            // Logout reports success after the release call; the release's own result is not
            // checked.
            Repositories.SessionRepository.ReleaseSession(new ReleaseSessionRequest() { SessionId = request.SessionId });
            return new LogoutResponse() { Success = true};
        }

        #region Add/Update/Delete
        /// <summary>
        /// Explicit interface implementation, so it can only be called through
        /// IUserCredentialBusiness.
        /// </summary>
        AddUserResponse IUserCredentialBusiness.AddUser(AddUserRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            // Two validation passes run before any unit of work is opened, so invalid input stages
            // nothing.
            ValidationHelper.EnsureFieldValid(request.User);
            new UserValidation().Validate(request.User);

            using (var uow = new UnitOfWork(session))
            {
                var newUser = CreateNewUser(request.User);
                uow.RegisterNew(newUser, Repositories.UserCredentialRepository);
                uow.Commit();

                return new AddUserResponse()
                {
                    Success = true,
                };
            };

        }

        UpdateUserResponse IUserCredentialBusiness.UpdateUser(UpdateUserRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            ValidationHelper.EnsureFieldValid(request.User);
            // The same two checks as AddUser apply to updates.
            new UserValidation().Validate(request.User);

            using (var uow = new UnitOfWork(session))
            {
                // The stored user is loaded first and then overwritten field by field from the
                // DTO.
                var userToUpdate = GetUserToUpdate(request.User);
                uow.RegisterChanged(userToUpdate, Repositories.UserCredentialRepository);
                uow.Commit();

                return new UpdateUserResponse()
                {
                    Success = true,
                };
            }
        }

        public DeleteUserResponse DeleteUser(DeleteUserRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new UnitOfWork(session))
            {
                // This check happens before anything is registered, so refusing to delete the
                // caller's own user leaves the unit of work empty.
                if (request.UserId == session.UserId)
                {
                    throw new Exception("Cannot delete this user as this user is currently loggedin.");
                }

                // Group link removals are staged first and committed together with the user
                // removal in the single Commit below.
                RemoveCurrentUserGroup(uow, request.UserId);

                var userToDelete = GetUser(request.UserId);
                uow.RegisterRemoved(userToDelete, Repositories.UserCredentialRepository);
                uow.Commit();

                return new DeleteUserResponse()
                {
                    Success = true,
                };
            }

        }



        GetActiveSessionsResponse IUserCredentialBusiness.GetAllActiveSessions(GetActiveSessionsRequest request)
        {
            // Returns every session in the repository, with no filter by user or type.
            var allSession = Repositories.SessionRepository.Find();
            return new GetActiveSessionsResponse()
            {
                Success = true,
                Sessions = Helper.Convert<IApplicationSession, ApplicationSession>(allSession.AsEnumerable()).ToArray(),
            };
        }
       #endregion

        #region Session Handling
        public SessionActiveResponse CheckSessionActive(SessionActiveRequest request)
        {
            // A missing session still gives Success true; the caller must read IsActive, which is
            // false here.
            var applicationsSession = Repositories.SessionRepository.GetSession(request.SessionId);
            if (applicationsSession == null)
            {
                return new SessionActiveResponse()
                {
                    Success = true,
                    Message = "Your session has expired",
                    IsActive = false
                };
            }

            return new SessionActiveResponse()
            {
                Success = true,
                IsActive = true
            };
        }
        #endregion

        #region Private Methods

        private Guid StartApplicationSession(IUserCredential user, LoginRequest request)
        {
            // A fresh Guid is generated for each login and passed to CreateSession; the Guid that
            // CreateSession returns becomes the response's SessionId.
            return Repositories.SessionRepository.CreateSession(user.Id, Guid.NewGuid(), request.SessionType, request.Location);
        }

        private void ClearActiveSession(IUserCredential user, SessionType sessionType)
        {
            // Releases every session this user holds of the given type.
            Repositories.SessionRepository.ReleaseAllSessions(user.Id,(int)sessionType);
        }

        #region Add/Update/Delete

        private IUserCredential GetUserToUpdate(Service.Common.DTO.UserCredential source)
        {
            var userToUpdate = GetUser(source.Id);
            SetupUser(source, userToUpdate);

            return userToUpdate;
        }

        private static IUserCredential GetUser(Guid userId)
        {
            // Inactive users are included, so updates and deletions also reach deactivated
            // accounts; the first matching record is returned.
            return
                Repositories.UserCredentialRepository.FindUser(new FindUserCredentialRequest()
                {
                    UserId = userId,
                    IncludeInActiveUser = true
                })
                    .Records.FirstOrDefault();

        }

        private IUserCredential CreateNewUser(Service.Common.DTO.UserCredential source)
        {
            var userCredential = new UserCredential();
            SetupUser(source, userCredential);

            return userCredential;
        }

        /// <summary>
        /// Every listed field is copied, Id included, so a new user keeps the id supplied by the
        /// caller and the password is stored as given.
        /// </summary>
        private static void SetupUser(Service.Common.DTO.UserCredential source, IUserCredential user)
        {
            user.Id = source.Id;
            user.FirstName = source.FirstName;
            user.LastName = source.LastName;
            user.UserName = source.UserName;
            user.Password = source.Password;            
            user.UserTypeId = source.UserTypeId;
            user.LinkGuid = source.LinkGuid;
            user.IsActive = source.IsActive;
        }
        #endregion

        private void RemoveCurrentUserGroup(UnitOfWork uow, Guid userId)
        {
            var userSecurityResponse = Repositories.UserSecurityGroupRepository.FindUserSecurityGroup(new FindUserRoleRequest()
            {
                UserId = userId,
            });

            var userSecurityGroups = userSecurityResponse.Records;
            // Each security group link of the user is staged for removal one by one; nothing is
            // written until the caller commits.
            foreach (var group in userSecurityGroups)
            {
                uow.RegisterRemoved(group, Repositories.UserSecurityGroupRepository);
            }
        } 
        #endregion

    }
}
