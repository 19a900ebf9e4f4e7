/*
 * Starts managers from a configuration list, resolves one by type, and closes them.
 */
using System.Collections.Generic;
using Qualetec.Windows.Manager;

namespace Qualetec.Windows.Interfaces
{
    public interface IManagerLocator
    {
        T Resolve<T>();

        void Start(List<ManagerConfiguration> managerConfigs);

        void Close();
    }
}
