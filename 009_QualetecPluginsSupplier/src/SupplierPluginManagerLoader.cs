/*
 * Describes the two supplier managers for the host's manager loader, each by assembly path, class
 * name and contract interface. Both point at Qualetec.Plugins.Supplier.dll in the same folder as
 * the running assembly. The class name strings must match types in that file, and each contract
 * type is the key ApplicationManager.Manager uses to resolve them.
 */
using Qualetec.Plugins.Supplier.Contracts;
using Qualetec.Windows.Manager;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Qualetec.Plugins.Supplier
{
    internal class SupplierPluginManagerLoader
    {
        public List<ManagerConfiguration> GetManagerConfigurations()
        {
            return new List<ManagerConfiguration> { GetImportManagerConfig(), GetProductPriceBookConfig() };
        }

        private ManagerConfiguration GetImportManagerConfig()
        {
            return new ManagerConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Qualetec.Plugins.Supplier.dll"),
                ClassName = "Qualetec.Plugins.Supplier.Managers.ImportProductManager",
                ContractType = typeof(IImportProductManager)
            };
        }

        private ManagerConfiguration GetProductPriceBookConfig()
        {
            return new ManagerConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Qualetec.Plugins.Supplier.dll"),
                ClassName = "Qualetec.Plugins.Supplier.Managers.ProductPriceBookManager",
                ContractType = typeof(IProductPriceBookManager)
            };
        }
    }
}
