/*
 * Entry point that either installs or uninstalls the service when run from a console or runs it
 * under the service control manager. Interactive use takes "--install" or "--uninstall"; the
 * arguments are joined without separators, so "--in stall" passed as two arguments also installs,
 * and any other input does nothing.
 */
using System;
using System.Reflection;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;

namespace Qualetec.DorlaBex.FenviRen
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            if (Environment.UserInteractive)
            {
                var parameter = string.Concat(args);
                switch (parameter)
                {
                    case "--install":
                        ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                        break;
                    case "--uninstall":
                        ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                        break;
                }
            }
            else
            {
                // Non-interactive start: the control manager calls OnStart on the service
                // instance.
                ServiceBase.Run(new ServiceBase[] 
                { 
                    new DorlaBexService() 
                });
            }
        }
    }
}
