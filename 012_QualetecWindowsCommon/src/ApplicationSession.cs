using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.Database;

namespace Qualetec.Windows.Common
{
    /// <summary>
    /// The client's session: the local store of company servers and form states (a prevalence
    /// folder of ApplicationDataSession), and who is logged in to which company.
    /// </summary>
    public static class ApplicationSession
    {
        private static PrevalenceEngine _engine;

        /// <summary>
        /// The server's fixed cash-sales customer.
        /// </summary>
        private static readonly Guid _cashSalesCustomerId = new Guid("bd12317e-ae75-4d40-be6d-14b76c67e38d");

        public static UserCredential LogedInPerson { get; set; }

        public static Company Company { get; set; }

        public static License License { get; set; }

        public static Privilege[] Privileges { get; set; }

        /// <summary>
        /// Set when the application must close without asking, e.g. after the session expired.
        /// </summary>
        public static bool SkipCloseCheck { get; set; }

        public static Guid CashSalesCustomerId
        {
            get { return _cashSalesCustomerId; }
        }

        private static ApplicationDataSession Data
        {
            get { return (ApplicationDataSession)_engine.PrevalentSystem; }
        }

        public static void LoadSessionContext(string path)
        {
            _engine = PrevalenceActivator.CreateTransparentEngine(typeof(ApplicationDataSession), path);
        }

        /// <summary>
        /// Copies of the stored servers; change one through AddServer.
        /// </summary>
        public static CompanyServer[] LoadCompanyServers()
        {
            lock (_engine)
            {
                return Data.Servers.Select(s => new CompanyServer
                {
                    Name = s.Name, Url = s.Url, PortNumber = s.PortNumber, Protocol = s.Protocol, IsDefault = s.IsDefault
                }).ToArray();
            }
        }

        public static void AddServer(CompanyServer server)
        {
            Execute(new AddServerCommand(server.Name, server.Url, server.PortNumber, server.Protocol, server.IsDefault));
        }

        public static void DeleteServer(CompanyServer server)
        {
            Execute(new DeleteServerCommand(server.Name, server.PortNumber));
        }

        public static FormState LoadFormState(string formName)
        {
            lock (_engine)
            {
                FormState state;
                return Data.FormStates.TryGetValue(formName, out state) ? state : null;
            }
        }

        public static void SaveFormState(FormState state)
        {
            Execute(new FormStateCommand(state));
        }

        /// <summary>
        /// When the client last checked for an update (DateTime.MinValue before the first check).
        /// </summary>
        public static DateTime LastUpdateCheckDate
        {
            get
            {
                lock (_engine)
                {
                    var update = Data.ApplicationUpdates.FirstOrDefault();
                    return update != null ? update.LastCheckDate : DateTime.MinValue;
                }
            }
            set { Execute(new ApplicationUpdateCommand(new ApplicationUpdate { LastCheckDate = value })); }
        }

        /// <summary>
        /// Whether the logged-in user holds the privilege; with showMessage a refusal is shown.
        /// </summary>
        public static bool UserHasPrivilege(TordeMex.Privilege privilege, bool showMessage = false)
        {
            bool hasPrivilege = Privileges != null && Privileges.Any(p => p.PrivilegeId == (int)privilege);
            if (!hasPrivilege && showMessage)
            {
                ApplicationManager.MessageShowWarning("You do not have sufficient privilege to do this.", "Access denied");
            }
            return hasPrivilege;
        }

        private static void Execute(ICommand command)
        {
            lock (_engine)
            {
                _engine.ExecuteCommand(command);
            }
        }
    }
}
