/*
 * Checks the test server once Start has run. The database folder holds a snapshot, the seeded
 * Administrator login resolves, and the company service answers. Login through the security
 * service is refused by the licence check even with the right password, and a wrong password gets
 * no session. Signing in and out shows that calls check their session, that an ended session makes
 * them throw SessionException, and that a proxy made earlier sends a session set on the Agent
 * later.
 */
using System;
using System.IO;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Tests.Support;
using TordeMex;
using Xunit;

namespace Qualetec.Tests.Server
{
    public class ServerTests
    {
        public ServerTests() { TestServer.Start(); }

        [Fact]
        public void StartCreatesAndSeedsTheDatabaseAndOpensTheServices()
        {
            // At least one .snapshot file must be in the database folder after Start.
            Assert.NotEmpty(Directory.GetFiles(TestServer.DatabaseFolder, "*.snapshot"));
            Assert.NotNull(Repositories.UserCredentialRepository.GetLoginUser(new LoginRequest { UserName = "Administrator", Password = "admin" }));
            Assert.True(Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).Success);
        }

        [Fact]
        public void LoginIsRefusedByTheLicenceCheck()
        {
            TestServer.EnsureCompany();
            // Even with the right password the licence check refuses the login, with
            // LicenseInvalid as the result and a message saying it could not be verified.
            var response = Agent.SecurityService.Login(new LoginRequest { UserName = "Administrator", Password = "admin", SessionType = (int)SessionType.Desktop, Location = "here" });
            Assert.False(response.Success);
            Assert.Equal(LicenseValidationType.LicenseInvalid, response.ValidationResult);
            Assert.Contains("could not be verified", response.Message);

            // A wrong password fails with an empty session id, so no session is handed out.
            var unknown = Agent.SecurityService.Login(new LoginRequest { UserName = "Administrator", Password = "wrong", SessionType = (int)SessionType.Desktop });
            Assert.False(unknown.Success);
            Assert.Equal(Guid.Empty, unknown.SessionId);
        }

        [Fact]
        public void ImportingALicenceNamesTheCompanyAndStoresTheLicence()
        {
            TestServer.EnsureCompany();
            Assert.Equal("Test Garage", Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).CompanyInfo.CompanyName);
            var licenses = Repositories.LicenseRepository.FindLicense(new FindLicenseRequest()).Records;
            Assert.Equal("TEST", licenses.Single().LicenseKey);
        }

        [Fact]
        public void CallsCheckTheirSessionAndADeadSessionEndsTheClient()
        {
            var sessionId = TestServer.SignInAdministrator();
            Assert.True(Agent.CompanyService.FindLicense(new FindLicenseRequest()).Success);
            var preferences = Agent.PreferenceService;

            // After logout the session is gone from the repository, and the next call through the
            // Agent throws SessionException.
            Assert.True(Agent.SecurityService.Logout(new LogoutRequest { SessionId = sessionId }).Success);
            Assert.Null(Repositories.SessionRepository.GetSession(sessionId));
            Assert.Throws<SessionException>(() => Agent.CompanyService.FindLicense(new FindLicenseRequest()));
            // a proxy made in the ended session sends the one set after it
            Agent.SetUserSessionId(Repositories.SessionRepository.CreateSession(Guid.NewGuid(), Guid.NewGuid(), (int)TordeMex.SessionType.Desktop, "tests"));
            Assert.True(preferences.FindPreference(new FindPreferenceRequest()).Success);
            TestServer.ResetClient();
        }
    }
}
