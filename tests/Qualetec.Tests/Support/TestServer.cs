using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Qualetec.DorlaBex.FenviRen;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.Tests.Support
{
    /// <summary>
    /// The real server, started once in the test process the way the host starts it: settings, loaders,
    /// repositories on a fresh database folder, upgrade scripts, WCF endpoints on a free localhost port.
    /// The client's Agent points at it. Sessions are created behind the licence check, which refuses every login.
    /// </summary>
    public static class TestServer
    {
        static readonly object Sync = new object();
        static DorlaBexService _service;

        public static string Root { get; private set; }
        public static string DatabaseFolder { get { return Path.Combine(Root, "Database"); } }
        public static int Port { get; private set; }

        /// <summary>Starts the server once, on a fresh temporary folder or on the folder given (the try program's).</summary>
        public static void Start(string root = null)
        {
            lock (Sync)
            {
                if (_service != null)
                    return;
                Root = root ?? Path.Combine(Path.GetTempPath(), "qualetec-server-" + Guid.NewGuid().ToString("N"));
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                Port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();

                Settings.Default["HostName"] = "localhost";
                Settings.Default["ServicePort"] = Port;
                Settings.Default["ConnectionString"] = DatabaseFolder;
                Settings.Default["DatabaseBackupLocation"] = Path.Combine(Root, "Backup");
                _service = new DorlaBexService();
                // Opened on a thread of its own: a host opened where a WinForms form lives would dispatch to that thread.
                var start = new System.Threading.Thread(_service.StartService);
                start.Start();
                start.Join();
                Agent.SetServiceDetails("localhost", Port, 1);
            }
        }

        /// <summary>A company with an imported licence, as a fresh server gets one on activation.</summary>
        public static void EnsureCompany()
        {
            Start();
            if (Agent.CompanyService.GetCompanyInformation(new CompanyInfoRequest()).CompanyInfo != null)
                return;
            var license = License.CreateNew();
            license.CompanyName = "Test Garage";
            license.LicenseKey = "TEST";
            license.NumberOfUnit = 5;
            license.ExpiryDate = DateTime.Today.AddYears(1);
            var response = Agent.CompanyService.ImportLicense(new ImportLicenseRequest { Licenses = new[] { license } });
            if (!response.Success)
                throw new InvalidOperationException(response.Message);
        }

        /// <summary>A client that met a dead session starts again with new proxies (Mono's WCF disposes the channel factory on abort).</summary>
        public static void ResetClient()
        {
            Agent.AbortServices();
            Agent.SetUserSessionId(Guid.Empty);
        }

        /// <summary>Creates a session for the seeded Administrator directly in the store and hands it to the Agent.</summary>
        public static Guid SignInAdministrator()
        {
            Agent.AbortServices();   // new proxies: Mono's WCF disposes a channel factory once a call on it fails
            EnsureCompany();
            var user = Repositories.UserCredentialRepository.GetLoginUser(new LoginRequest { UserName = "Administrator", Password = "admin" });
            var sessionId = Repositories.SessionRepository.CreateSession(user.Id, Guid.NewGuid(), (int)TordeMex.SessionType.Desktop, "tests");
            Agent.AbortServices();
            Agent.SetUserSessionId(sessionId);
            return sessionId;
        }
    }
}
