/*
 * Builds the manager configuration that the plugin loader registers: one entry pointing at the
 * SyncManager class, exposed under the ISyncManager contract.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Qualetec.Plugins.Marketing.Managers;
using Qualetec.Windows.Manager;

// ReSharper disable once CheckNamespace
namespace Qualetec.Plugins.Marketing
{
    internal class MarketingManagerLoader
    {
        public List<ManagerConfiguration> GetManagerConfigurations()
        {
            return new List<ManagerConfiguration> { GetExportManagerConfig(), };
        }
        /// <summary>
        /// The assembly path joins the running assembly's folder with the file name, so the DLL
        /// must sit in the same directory.
        /// </summary>
        private ManagerConfiguration GetExportManagerConfig()
        {
            return new ManagerConfiguration
                   {
                       AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                                   "Qualetec.Plugins.Marketing.dll"),
                       ClassName = "Qualetec.Plugins.Marketing.Managers.SyncManager",
                       ContractType = typeof (ISyncManager)
                   };
        }    
    }
}
