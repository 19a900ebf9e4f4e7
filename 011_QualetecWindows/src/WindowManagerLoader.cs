/*
 * Collects manager configurations through Add and AddRange, then Load hands the collected list to
 * ManagerLocatorHelper, which creates a ManagerLocator on its first call.
 */
using System.Collections.Generic;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;

namespace Qualetec.Windows
{
    public class WindowManagerLoader : IManagerLoader
    {
        private List<ManagerConfiguration> _managerConfigs;

        public WindowManagerLoader()
        {
            _managerConfigs = new List<ManagerConfiguration>();
        }

        /// <summary>
        /// Load passes the whole list every time and the locator appends it, so calling Load twice
        /// registers each entry again.
        /// </summary>
        public void Load()
        {
            ManagerLocatorHelper.Start<ManagerLocator>(_managerConfigs);
        }

        public void Add(ManagerConfiguration managerConfig)
        {
            _managerConfigs.Add(managerConfig);
        }

        public void AddRange(List<ManagerConfiguration> managerConfigs)
        {
            _managerConfigs.AddRange(managerConfigs);
        }
    }
}
