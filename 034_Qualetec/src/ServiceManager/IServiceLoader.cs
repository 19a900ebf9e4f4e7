/*
 * Declares a contract for loading services from a list of service configurations.
 */
using System.Collections.Generic;

namespace Qualetec.ServiceManager
{
    public interface IServiceLoader
    {
        void Load(List<ServiceConfiguration> serviceConfigs);
    }
}
