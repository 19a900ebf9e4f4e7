/*
 * Accepts manager configurations one at a time or as a list, alongside a Load step.
 */
using Qualetec.Windows.Manager;
using System.Collections.Generic;

namespace Qualetec.Windows.Interfaces
{
    public interface IManagerLoader
    {
        void Load();

        void Add(ManagerConfiguration managerConfig);

        void AddRange(List<ManagerConfiguration> managerConfigs);
    }
}
