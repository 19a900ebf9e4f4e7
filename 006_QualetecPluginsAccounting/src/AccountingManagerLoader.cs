/*
 * Describes the two manager classes the accounting plug-in registers, the export manager and the
 * import manager. Each description pairs a contract interface with a class name under
 * Qualetec.Plugins.Accounting.Managers. Both classes are taken from
 * Qualetec.Plugins.Accounting.dll in the same folder as the running assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Qualetec.Plugins.Accounting.Managers;
using Qualetec.Windows.Manager;

// ReSharper disable once CheckNamespace
namespace Qualetec.Plugins.Accounting
{
    internal class AccountingManagerLoader
    {
        public List<ManagerConfiguration> GetManagerConfigurations()
        {
            return new List<ManagerConfiguration>
                   {
                       GetManagerConfig("AccountingExportManager", typeof (IAccountingExportManager)),
                       GetManagerConfig("AccountingImportManager", typeof (IAccountingImportManager))
                   };
        }

        /// <summary>
        /// Example: "AccountingExportManager" gives ClassName
        /// Qualetec.Plugins.Accounting.Managers.AccountingExportManager and an AssemblyName of the
        /// running assembly's folder joined with "Qualetec.Plugins.Accounting.dll", so that DLL
        /// must sit beside it.
        /// </summary>
        private ManagerConfiguration GetManagerConfig(string className, System.Type contractType)
        {
            return new ManagerConfiguration
                   {
                       AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                                   "Qualetec.Plugins.Accounting.dll"),
                       ClassName = "Qualetec.Plugins.Accounting.Managers." + className,
                       ContractType = contractType
                   };
        }
    }
}
