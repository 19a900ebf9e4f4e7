/*
 * Runs as a Windows service that hosts nine WCF services and keeps itself current through the
 * wyDay automatic updater. Start copies settings into the shared ServiceSessionData and the
 * logger, loads the services, upgrades the directory-based database after a backup, opens each
 * host, starts the maintenance reminder task and then sets up the updater. The updater checks once
 * the configured number of days has passed, both at start and on an hourly timer. Before an
 * install it requires that no sessions are active and that a fresh backup was made, retrying the
 * session check every five seconds. The _okToUpdate and _updateInitialization flags carry state
 * between the session check and the updater's events.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using System.ServiceProcess;
using wyDay.Controls;
using Qualetec.Log;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.DorlaBex.Service.Infrastructure;
using Qualetec.DorlaBex.Service.Loader;
using Qualetec.ServiceLoader;
using System.Timers;
using System.Configuration;
using ClientServiceSettings = Qualetec.DorlaBex.Service.Common.WebServiceConfiguration;

namespace Qualetec.DorlaBex.FenviRen
{
    partial class DorlaBexService : ServiceBase
    {
        /// <summary>
        /// Created in StartService; LoadAllServices must run on it before any host is opened.
        /// </summary>
        private Service.Loader.ServiceLoader _serviceLoader;
        
        /// <summary>
        /// One host per service contract, set by its Start...WebService method and closed and
        /// nulled by StopService, so a null field means that host is not running.
        /// </summary>
        private ServiceHost _securityServiceHost;
        private ServiceHost _companyServiceHost;
        private ServiceHost _accountReceivableServiceHost;
        private ServiceHost _accountPayableServiceHost;
        private ServiceHost _preferenceServiceHost;
        private ServiceHost _documentServiceHost;
        private ServiceHost _productServiceHost;
        private ServiceHost _lineItemServiceHost;
        private ServiceHost _reportServiceHost;

        /// <summary>
        /// Background task started after all hosts are open.
        /// </summary>
        private MaintenanceReminderTaskManager _maintenanceReminderTaskManager;
            
        /// <summary>
        /// Updater backend created in RunAutomaticUpdater; its events drive the check, download and
        /// install steps handled below.
        /// </summary>
        private AutomaticUpdaterBackend _auBackend;
        /// <summary>
        /// Set by EnsureNoActiveSessions, or forced true while the updater initializes;
        /// IsReadyToInstall returns it to decide whether an install may go ahead.
        /// </summary>
        private bool _okToUpdate;
        /// <summary>
        /// Five-second retry timer for the session check, created on first use and stopped before
        /// each check.
        /// </summary>
        private Timer _noActiveSessionTimer;
        /// <summary>
        /// Hourly timer that calls CheckEveryNDays; created once and reused across restarts of the
        /// timer.
        /// </summary>
        private Timer _checkForUpdateTimer;
        /// <summary>
        /// Days between update checks, read from settings; zero or less turns off the day-based
        /// check.
        /// </summary>
        private int _updateInterval;
        /// <summary>
        /// True only while RunAutomaticUpdater runs, so a BeforeInstalling event raised during that
        /// window skips the session check.
        /// </summary>
        private bool _updateInitialization;

        // Mono's WCF opens neither several net.tcp hosts on one port, streamed net.tcp, mex over tcp nor UDP announcements.
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
        
        public DorlaBexService()
        {
            // InitializeComponent sets a fixed ServiceName, which the next line then overrides
            // with the configured name; unlike the installer, this applies the setting even when
            // it is blank.
            InitializeComponent();
            ServiceName = Settings.Default.ServiceName;
        }

        protected override void OnStart(string[] args)
        {
            // Called by the service control manager; StartService does all the work and an
            // exception from it fails the start.
            StartService();
        }

        protected override void OnStop()
        {
            // Only the WCF hosts are closed here.
            StopService();
        }

        /// <summary>
        /// Starts the Qualetec AutoServer service.
        /// </summary>
        internal void StartService()
        {
            // Must come first: it fills ServiceSessionData (connection string, host name, port)
            // and configures the logger, and everything after reads those values.
            ReadConfiguration();
            Logger.Log("Reading configuration");

            Logger.Log("Services starting...");
            _serviceLoader = new Service.Loader.ServiceLoader();
            // Services are loaded before the database check so the upgrader and business calls
            // have their dependencies.
            _serviceLoader.LoadAllServices();
            // Runs before any host opens, so clients cannot connect until the upgrade has
            // succeeded or was not needed; a failed upgrade rethrows and aborts the start.
            UpdateDatabase();
            StartAllServices();
            StartBackgroundTask();
            Logger.Log("All services started");

            // Set up last, because an immediate install calls StopService, which expects the hosts
            // to be open.
            RunAutomaticUpdater();
        }

        private void StartAllServices()
        {
            // The order only affects logging; each call creates and opens its own host, and an
            // exception leaves later hosts unopened.
            StartSecurityWebService();
            StartCompanyWebService();
            StartPreferenceWebService();
            StartAccountReceivableWebService();
            StartAccountPayableWebService();
            StartDocumentWebService();
            StartProductWebService();
            StartLineItemWebService();
            StartReportWebService();
        }

        private void StartBackgroundTask()
        {
            _maintenanceReminderTaskManager = new MaintenanceReminderTaskManager();
            _maintenanceReminderTaskManager.Start();
        }
        /// <summary>
        /// Stops the Qualetec AutoServer service.
        /// </summary>
        private void StopService()
        {
            // Each block closes a host once and nulls its field, so a second call, such as OnStop
            // after a pre-install stop, skips hosts already closed.
            if (_securityServiceHost != null)
            {
                _securityServiceHost.Close();
                _securityServiceHost = null;
            }

            if (_companyServiceHost != null)
            {
                _companyServiceHost.Close();
                _companyServiceHost = null;
            }

            if (_accountReceivableServiceHost != null)
            {
                _accountReceivableServiceHost.Close();
                _accountReceivableServiceHost = null;
            }

            if (_accountPayableServiceHost != null)
            {
                _accountPayableServiceHost.Close();
                _accountPayableServiceHost = null;
            }

            if (_preferenceServiceHost != null)
            {
                _preferenceServiceHost.Close();
                _preferenceServiceHost = null;
            }

            if (_documentServiceHost != null)
            {
                _documentServiceHost.Close();
                _documentServiceHost = null;
            }
            if (_productServiceHost != null)
            {
                _productServiceHost.Close();
                _productServiceHost = null;
            }

            if (_lineItemServiceHost != null)
            {
                _lineItemServiceHost.Close();
                _lineItemServiceHost = null;
            }

            if (_reportServiceHost != null)
            {
                _reportServiceHost.Close();
                _reportServiceHost = null;
            }

            Logger.Log("All services stopped");
        }

        private void ReadConfiguration()
        {
            // The connection string is used as a directory path by BackupDatabase, not as a
            // database server connection.
            ServiceSessionData.ConnectionString = Settings.Default.ConnectionString;
            // The machine name becomes the {0} placeholder in every service URI built by GetUri.
            ServiceSessionData.MachineName = GetHostName();
            ServiceSessionData.Port = Settings.Default.ServicePort;
            ServiceSessionData.SnapshotFrequent = Settings.Default.SnapshotFrequent;
            ServiceSessionData.DatabaseBackupLocation = Settings.Default.DatabaseBackupLocation;
            _updateInterval = Settings.Default.CheckUpdateIntervalDay;

            // Expects the executable's config file to hold a userSettings section group; its first
            // section, cast to ClientSettingsSection, becomes the logger's configuration.
            Logger.Configuration = (ConfigurationManager.OpenExeConfiguration(Path.GetFullPath(Assembly.GetExecutingAssembly().Location)).SectionGroups["userSettings"].Sections[0] as ClientSettingsSection);
            Logger.FileName = "trace_service.txt";
        }

        private string GetHostName()
        {
            var hostName = Settings.Default.HostName;
            // A blank value or "local" in any letter case, for example "LOCAL", falls back to the
            // machine's DNS host name.
            if (string.IsNullOrWhiteSpace(hostName) || hostName.Equals("local", StringComparison.InvariantCultureIgnoreCase))
            {
                hostName = Dns.GetHostName();
            }
            return hostName;
        }

        private void ReadUpdateIntervalConfig()
        {
            // Re-read after each check so a changed interval takes effect at the next hourly tick.
            _updateInterval = Settings.Default.CheckUpdateIntervalDay;
        }

        /// <summary>
        /// Gets the local machine IP of the system.
        /// </summary>
        /// <returns></returns>
        private string GetIpAddress()
        {
            string ip = "";
            var hostIp = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                .FirstOrDefault(i => i.AddressFamily == AddressFamily.InterNetwork);

            if(hostIp != null)
            {
                ip = hostIp.ToString();
            }
            return ip;
        }

        private void UpdateDatabase()
        {
            // Upgrade scripts are embedded resources under the given namespace in the repository
            // loader assembly, with the current version tracked under the "DatabaseVersion" key.
            var upgrader = new PrevalenceScriptUpgrader("Qualetec.DorlaBex.Repository.Loader.UpgradeScripts", typeof(ScriptUpgrader).Assembly, "DatabaseVersion");
            Logger.Log("Checking database upgrade");
            
            if (upgrader.NeedsUpgrading())
            {
                try
                {
                    // An upgrade runs only after a successful backup; a false result becomes an
                    // exception so the start is aborted with the database untouched.
                    if (!BackupDatabase())
                    {
                        throw new InvalidOperationException("Database backup failed; database upgrade aborted");
                    }
                    Logger.Log("Upgrading database");
                    upgrader.Upgrade();
                    Logger.Log("Database upgraded successfully");
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                    // Rethrown after logging so StartService stops before any host is opened on a
                    // half-upgraded database.
                    throw;
                }
            }
            else
            {
                Logger.Log("No database upgrade required");
            }
        }

        private Uri GetUri(string baseAddress, int port, string protocolType)
        {
            return new Uri(string.Format(baseAddress, ServiceSessionData.MachineName, port, protocolType));
        }

        private void SetupAndStartService(ServiceHost serviceHost)
        {
            serviceHost.Open();
        }

        private void RunAutomaticUpdater()
        {
            _updateInitialization = true;
            // Automatic update type with the service's own name, so the updater can stop and
            // restart this service around an install.
            _auBackend = new AutomaticUpdaterBackend
            {
                GUID = "F3B0CDB3-5351-4194-903F-863F2A61976E",
                UpdateType = UpdateType.Automatic,
                ServiceName = ServiceName,
                Arguments="/skipinfo"
            };
            // The hourly timer is started before the handlers are attached, so a tick that comes
            // early still goes through CheckEveryNDays.
            StartCheckForUpdateTimer();
            _auBackend.BeforeChecking += _auBackend_BeforeChecking;
            _auBackend.UpToDate += _auBackend_UpToDate;
            _auBackend.CheckingFailed += _auBackend_CheckingFailed;
            _auBackend.DownloadingFailed += _auBackend_DownloadingFailed;
            _auBackend.ExtractingFailed += _auBackend_ExtractingFailed;
            _auBackend.UpdateFailed += _auBackend_UpdateFailed;
            _auBackend.UpdateAvailable += _auBackend_UpdateAvailable;
            _auBackend.BeforeInstalling += _auBackend_BeforeInstalling;
            _auBackend.ReadyToBeInstalled += _auBackend_ReadyToBeInstalled;
            _auBackend.UpdateSuccessful += _auBackend_UpdateSuccessful;

            _auBackend.Initialize();
            _auBackend.AppLoaded();
            // When the updater is already closing the service to install an update, no further
            // check is started.
            if (!_auBackend.ClosingForInstall)
                CheckEveryNDays();
            _updateInitialization = false;
        }

        private void StartCheckForUpdateTimer()
        {
            if (_checkForUpdateTimer == null)
            {
                _checkForUpdateTimer = new Timer(TimeSpan.FromHours(1).TotalMilliseconds);
                _checkForUpdateTimer.Elapsed += _checkForUpdateTimer_Elapsed;
            }
            _checkForUpdateTimer.Start();
        }

        private void StopCheckForUpdateTimer()
        {
            if (_checkForUpdateTimer != null)
            {
                _checkForUpdateTimer.Stop();
            }
        }

        void _checkForUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CheckEveryNDays();
        }

        void _auBackend_BeforeChecking(object sender, BeforeArgs e)
        {
            Logger.Log("Checking for updates");
        }

        void _auBackend_UpToDate(object sender, SuccessArgs e)
        {
            Logger.Log("Your service is up-to-date");
        }

        void _auBackend_UpdateFailed(object sender, FailArgs e)
        {
            Logger.Log(string.Format("{0}: {1}", e.ErrorTitle, e.ErrorMessage));
        }

        void _auBackend_ExtractingFailed(object sender, FailArgs e)
        {
            Logger.Log(string.Format("{0}: {1}", e.ErrorTitle, e.ErrorMessage));
        }

        void _auBackend_DownloadingFailed(object sender, FailArgs e)
        {
            Logger.Log(string.Format("{0}: {1}", e.ErrorTitle, e.ErrorMessage));
        }

        void _auBackend_CheckingFailed(object sender, FailArgs e)
        {
            Logger.Log(string.Format("{0}: {1}", e.ErrorTitle, e.ErrorMessage));
        }

        //Update available
        void _auBackend_UpdateAvailable(object sender, EventArgs e)
        {
            Logger.Log("New update found");
            OnUpdateAvailable();
        }

        void _auBackend_BeforeInstalling(object sender, BeforeArgs e)
        {
            // Outside initialization the session check runs now; during initialization it is
            // skipped and the install is allowed outright.
            if (!_updateInitialization)
            {
                EnsureNoActiveSessions();
            }
            else
            {
                _okToUpdate = true;
            }

            PrepareServiceBeforeInstall(e);
        }

        //We’re ready to install the update!
        void _auBackend_ReadyToBeInstalled(object sender, EventArgs e)
        {
            // The install starts only once the update has been downloaded.
            if (_auBackend.UpdateStepOn == UpdateStepOn.UpdateDownloaded)
            {
                InstallNewUpdate();
            }
        }

        private void PrepareServiceBeforeInstall(BeforeArgs e)
        {
            Logger.Log("Preparing for update");
            bool cancel = false;
            // Cancels if a session check has not cleared the update, or else if the backup fails;
            // only when both pass are the timer and hosts stopped.
            cancel = !IsReadyToInstall();
            if (!cancel)
            {
                cancel = !BackupDatabase();
            }

            // Setting Cancel tells the updater backend not to go on with the install.
            e.Cancel = cancel;
            if (!cancel)
            {
                StopCheckForUpdateTimer();
                StopService();
            }
            else
            {
                Logger.Log("Update is cancelled");
            }
        }

        void _auBackend_UpdateSuccessful(object sender, SuccessArgs e)
        {
            Logger.Log(string.Format("Service has been updated to version {0} successfully", e.Version));
        }

        /// <summary>
        /// Checks every N days, if an update is available
        /// </summary>
        private void CheckEveryNDays()
        {
            // Example: with an interval of 7 days and a last check 8 days ago, and no update step
            // in progress, a check is forced; with 3 days elapsed nothing happens.
            if (_updateInterval > 0)
            {
                var timeSpan = DateTime.Now - _auBackend.LastCheckDate;
                if (timeSpan.TotalDays >= _updateInterval && _auBackend.UpdateStepOn == UpdateStepOn.Nothing)
                {
                    _auBackend.ForceCheckForUpdate();
                }
            }
            // Runs whether or not a check was made, so the interval is refreshed from settings on
            // every call.
            ReadUpdateIntervalConfig();
        }

        private void OnUpdateAvailable()
        {
            // The install itself follows from ReadyToBeInstalled or from the retry timer once
            // _okToUpdate is true.
            EnsureNoActiveSessions();
        }

        private void EnsureNoActiveSessions()
        {
            // Stays true on every path except a successful check with no sessions, so the finally
            // block restarts the retry timer after a failed call, an exception or any active
            // session.
            bool checkAgain = true;
            try
            {
                // Cleared first so a failed or interrupted check never leaves an earlier approval
                // in place.
                _okToUpdate = false;
                Logger.Log("Checking for any running sessions");
                StopNoActiveSessionWatch();

                var getSessionResponse = BusinessServices.UserCredentialBusiness.GetAllActiveSessions(new GetActiveSessionsRequest());
                if(getSessionResponse.Success)
                {
                    // Any FrontDesk session blocks the update and leaves background applications
                    // enabled.
                    if (getSessionResponse.Sessions != null && getSessionResponse.Sessions.Any(s=>s.SessionType == ApplicationSessionType.FrontDesk))
                    {
                        Logger.Log("Active running sessions found. Will skip updating");
                        ServiceSessionData.BackgroundApplicationDisabled = false;
                        return;
                    }

                    // Only non-FrontDesk sessions remain here; the update still waits, but the
                    // background applications flag is set to true.
                    if (getSessionResponse.Sessions != null && getSessionResponse.Sessions.Any())
                    {
                        Logger.Log("Active running background sessions found. Will skip updating");
                        ServiceSessionData.BackgroundApplicationDisabled = true;
                        return;
                    }

                    Logger.Log("No active session found.");
                    _okToUpdate = true;
                    checkAgain = false;
                }
                else
                {
                    Logger.Log("Problem checking for running sessions");
                }
                // Exits through finally in both branches; checkAgain decides whether the retry
                // timer restarts.
                return;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                if (checkAgain)
                {
                    StartNoActiveSessionWatch();
                }
            }
        }

        private void StopNoActiveSessionWatch()
        {
            if (_noActiveSessionTimer != null)
            {
                _noActiveSessionTimer.Stop();
            }
        }

        private void StartNoActiveSessionWatch()
        {
            if (_noActiveSessionTimer == null)
            {
                // Five-second interval, created once; Start on an existing timer reuses it.
                _noActiveSessionTimer = new Timer(TimeSpan.FromSeconds(5).TotalMilliseconds);
                _noActiveSessionTimer.Elapsed += _noActiveSessionTimer_Elapsed;
            }

            _noActiveSessionTimer.Start();
        }

        private void InstallNewUpdate()
        {
            try
            {
                Logger.Log("New update found");
                // Errors from the install are logged and not rethrown, so a timer tick or updater
                // event does not raise them.
                _auBackend.InstallNow();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        private bool IsReadyToInstall()
        {
            return _okToUpdate;
        }

        void _noActiveSessionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The check restarts its own timer when it must retry, and the install runs only once
            // it has cleared the update.
            EnsureNoActiveSessions();
            if (IsReadyToInstall())
            {
                InstallNewUpdate();
            }
        }

        /// <summary>
        /// Technique applied: Dear Prevayler allows you to just copy the cluster directory to a 
        /// safe place in order to take a full application system status backup.
        /// </summary>
        private bool BackupDatabase()
        {
            // The connection string names the database directory that is copied.
            var databasePath = ServiceSessionData.ConnectionString;
            if (string.IsNullOrWhiteSpace(databasePath))
            {
                Logger.Log("Database connection string is not speficied");
                return false;
            }

            // Each missing setting or missing directory returns false, which callers turn into an
            // aborted upgrade or a cancelled install.
            if (!Directory.Exists(databasePath))
            {
                Logger.Log("Database connection does not exists");
                return false;
            }

            if (string.IsNullOrWhiteSpace(ServiceSessionData.DatabaseBackupLocation))
            {
                Logger.Log("Backup location is not specified.");
                return false;
            }

            var backupPath = ServiceSessionData.DatabaseBackupLocation;
            if (!Directory.Exists(backupPath))
            {
                Logger.Log("Creating backup path");
                Directory.CreateDirectory(backupPath);
                Logger.Log("Backup path created");
            }

            // The folder name has minute resolution, so two backups in the same minute share the
            // same destination.
            var destinationPath = Path.Combine(ServiceSessionData.DatabaseBackupLocation, string.Format("database_{0}_bakup", DateTime.Now.ToString("yyyMMdd_HHmm")));
            // Exceptions from the copy are not caught here and reach the caller.
            Helper.CopyDirectory(databasePath, destinationPath, false);
            return true;
        }

        #region Private Methods
        
        private void StartSecurityWebService()
        {
            Logger.Log("Security web service starting");
            _securityServiceHost = CreateServiceHost(typeof(SecurityService), typeof(ISecurityService), ClientServiceSettings.Security_WebService_Uri);
            SetupAndStartService(_securityServiceHost);
            Logger.Log("Security web service started");
        }

        private void StartCompanyWebService()
        {
            Logger.Log("Company web service starting");
            _companyServiceHost = CreateServiceHost(typeof(CompanyService), typeof(ICompanyService), ClientServiceSettings.Company_WebService_Uri);

            //This section makes service discoverable 
            var discoveryBehavior = new ServiceDiscoveryBehavior();
            _companyServiceHost.Description.Behaviors.Add(discoveryBehavior);
            if (!IsMono)
                discoveryBehavior.AnnouncementEndpoints.Add(new UdpAnnouncementEndpoint());
            // The discovery endpoint is added before Open, since a host's endpoints can no longer
            // change once it is open.
            _companyServiceHost.Description.Endpoints.Add(new UdpDiscoveryEndpoint());

            SetupAndStartService(_companyServiceHost);
            Logger.Log("Company web service started");
        }

        private void StartPreferenceWebService()
        {
            Logger.Log("Preference web service starting");
            _preferenceServiceHost = CreateServiceHost(typeof(PreferenceService), typeof(IPreferenceService), ClientServiceSettings.Preference_WebService_Uri);
            SetupAndStartService(_preferenceServiceHost);
            Logger.Log("Preference web service started");
        }

        private void StartAccountReceivableWebService()
        {
            Logger.Log("Account receivable web service starting");
            _accountReceivableServiceHost = CreateServiceHost(typeof(AccountReceivableService), typeof(IAccountReceivableService), ClientServiceSettings.AccountReceivable_WebService_Uri);
            SetupAndStartService(_accountReceivableServiceHost);
            Logger.Log("Account receivable web service started");
        }

        private void StartAccountPayableWebService()
        {
            Logger.Log("Account payable web service starting");
            _accountPayableServiceHost = CreateServiceHost(typeof(AccountPayableService), typeof(IAccountPayableService), ClientServiceSettings.AccountPayable_WebService_Uri);
            SetupAndStartService(_accountPayableServiceHost);
            Logger.Log("Account payable web service started");
        }

        private void StartDocumentWebService()
        {
            Logger.Log("Document web service starting");
            _documentServiceHost = CreateServiceHost(typeof(DocumentService), typeof(IDocumentService), ClientServiceSettings.Document_WebService_Uri);
            SetupAndStartService(_documentServiceHost);
            Logger.Log("Document web service started");
        }

        private void StartProductWebService()
        {
            Logger.Log("Product web service starting");
            _productServiceHost = CreateServiceHost(typeof(ProductItemService), typeof(IProductItemService), ClientServiceSettings.ProductItem_WebService_Uri);
            SetupAndStartService(_productServiceHost);
            Logger.Log("Product web service started");
        }

        private void StartLineItemWebService()
        {
            Logger.Log("Line item web service starting");
            _lineItemServiceHost = CreateServiceHost(typeof(LineItemService), typeof(ILineItemService), ClientServiceSettings.LineItem_WebService_Uri);
            SetupAndStartService(_lineItemServiceHost);
            Logger.Log("Line item web service started");
        }

        private void StartReportWebService()
        {
            Logger.Log("Report web service starting");
            _reportServiceHost = CreateServiceHost(typeof(ReportService), typeof(IReportService), ClientServiceSettings.Report_WebService_Uri);
            SetupAndStartService(_reportServiceHost);
            Logger.Log("Report web service started");
        }

        private ServiceHost CreateServiceHost(Type serviceType, Type serviceContract, string baseAddress)
        {
            NetTcpBinding tcpBinding = CreateNetTcpBinding();
            WSHttpBinding wsBinding = CreateWsBinding();

            // tcpUri uses the http scheme at the configured port and httpUri uses net.tcp at the
            // next port; with port 8000 that gives http on 8000 and net.tcp on 8001.
            var tcpUri = GetUri(baseAddress, ServiceSessionData.Port, "http");
            var httpUri = GetUri(baseAddress, ServiceSessionData.Port + 1, "net.tcp");
            // Both URIs are passed as base addresses, so the relative mex addresses below resolve
            // against them.
            var serviceHost = new ServiceHost(serviceType, tcpUri, httpUri);

            // The streamed net.tcp endpoint is left out on Mono; the WS-HTTP endpoint is always
            // added.
            if (!IsMono)
                serviceHost.AddServiceEndpoint(serviceContract, tcpBinding, httpUri);
            serviceHost.AddServiceEndpoint(serviceContract, wsBinding, tcpUri);
            
            // Enable metadata exchange
            ServiceMetadataBehavior smb = new ServiceMetadataBehavior();
            // ServiceMetadataBehavior is added so the IMetadataExchange endpoints below can serve
            // the contract's metadata.
            serviceHost.Description.Behaviors.Add(smb);

            if (!IsMono)
                serviceHost.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexTcpBinding(),
                                        String.Format("{0}/mex", httpUri.OriginalString));
            // The HTTP mex endpoint sits at "<http address>/mex" and is the only metadata endpoint
            // on Mono.
            serviceHost.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexHttpBinding(),
                                        String.Format("{0}/mex", tcpUri.OriginalString));
            return serviceHost;
        }

        private WSHttpBinding CreateWsBinding()
        {
            // No transport or message security is applied.
            WSHttpBinding wsBinding = new WSHttpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = 10485760L //10MB
            };

            // MaxArrayLength allows arrays up to 1048576000 bytes (1000 x 1048576), but a whole
            // message is still capped by MaxReceivedMessageSize.
            var readerQuotas = new System.Xml.XmlDictionaryReaderQuotas()
            {
                MaxArrayLength = 1048576000
            };
            wsBinding.ReaderQuotas = readerQuotas;
            return wsBinding;
        }

        private NetTcpBinding CreateNetTcpBinding()
        {
            NetTcpBinding tcpBinding = new NetTcpBinding(SecurityMode.None)
            {
                MaxReceivedMessageSize = 10485760L //10MB
            };

            var readerQuotas = new System.Xml.XmlDictionaryReaderQuotas()
            {
                MaxArrayLength = 1048576000
            };
            
            tcpBinding.ReaderQuotas = readerQuotas;
            // Streamed transfer lets large bodies pass without buffering the whole message; the
            // message size cap still applies.
            tcpBinding.TransferMode = System.ServiceModel.TransferMode.Streamed;
            return tcpBinding;
        }
        #endregion
    }
}
