/*
 * Installs the executable as an automatically starting Windows service, replacing any existing
 * service of the same name and starting the new one. The name comes from settings, falling back to
 * the designer value when blank. BeforeInstall stops and uninstalls a service already registered
 * under that name and AfterInstall starts the new one; errors in both are swallowed so the install
 * itself continues.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;

namespace Qualetec.DorlaBex.FenviRen
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        #region Constructor
        /// <summary>
        /// Public Constructor for WindowsServiceInstaller.
        /// - Put all of your Initialization code here.
        /// </summary>
        public ProjectInstaller()
        {
            // The handlers read serviceInstaller1 only when the events fire, after
            // InitializeComponent has created it and the name has been set.
            this.BeforeInstall += new InstallEventHandler(ProjectInstaller_BeforeInstall);
            this.AfterInstall += new InstallEventHandler(ProjectInstaller_AfterInstall);

            InitializeComponent();

            serviceInstaller1.ServiceName = GetServiceName();
        }

        private string GetServiceName()
        {
            var name = Settings.Default.ServiceName;
            if (string.IsNullOrWhiteSpace(name))
            {
                name = serviceInstaller1.ServiceName;
            }
            return name;
        }
        #endregion

        private void ProjectInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            // Failures while stopping or removing the old service are ignored, so the new install
            // is still attempted.
            if (ServiceAlreadyExist())
            {
                try
                {
                    StopOldService();
                    UninstallOldService();
                }
                catch (Exception)
                {
                }
            }
        }

        private bool ServiceAlreadyExist()
        {
            // Name match is case-insensitive, matching how service names are compared.
            return ServiceController.GetServices().Any(s => s.ServiceName.Equals(serviceInstaller1.ServiceName, StringComparison.InvariantCultureIgnoreCase));
        }

        private void UninstallOldService()
        {
            using (var serviceInstaller = new ServiceInstaller())
            {
                // Shares this installer's context so the uninstall logs and runs with the same
                // install settings; the null argument means there is no saved state.
                serviceInstaller.Context = this.Context;
                serviceInstaller.ServiceName = serviceInstaller1.ServiceName;
                serviceInstaller.Uninstall(null);
            }
        }

        private void StopOldService()
        {
            using (var sc = new ServiceController(serviceInstaller1.ServiceName))
            {
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    sc.Stop();
                }
            }
        }

        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            using (var sc = new ServiceController(serviceInstaller1.ServiceName))
            {
                try
                {
                    // A failed start is ignored, leaving the service installed but stopped.
                    sc.Start();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
