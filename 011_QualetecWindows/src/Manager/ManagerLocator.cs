/*
 * Resolves manager objects by contract type from configurations registered at startup, loading the
 * named assembly by reflection and caching one instance per contract. ManagerLocatorHelper holds
 * the single process-wide locator: its Start creates the locator on the first call and appends
 * configurations, and its Resolve forwards to it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Manager
{
    public class ManagerLocator : IManagerLocator
    {
        private List<ManagerConfiguration> _loadedManagerConfigs;
        private Dictionary<Type, object> _loadedManagers;

        private List<ManagerConfiguration> LoadedManagerConfigs
        {
            get
            {
                if (_loadedManagerConfigs == null)
                    _loadedManagerConfigs = new List<ManagerConfiguration>();

                return _loadedManagerConfigs;
            }
        }

        private Dictionary<Type, object> LoadedManagers
        {
            get
            {
                if (_loadedManagers == null)
                    _loadedManagers = new Dictionary<Type, object>();

                return _loadedManagers;
            }
        }

        /// <summary>
        /// A cached instance is returned if typeof(T) was resolved before. Otherwise the first
        /// configuration whose ContractType is exactly T is used; base types and interfaces do not
        /// match. Its AssemblyName is loaded from that path, ClassName is built with its
        /// parameterless constructor, and the result is cached.
        /// </summary>
        public T Resolve<T>()
        {
            
            //Has it been loaded already?
            foreach (KeyValuePair<Type, object> managerPair in LoadedManagers)
            {
                if (managerPair.Key == typeof(T))
                    return (T)managerPair.Value;
            }

            foreach (var config in LoadedManagerConfigs)
            {
                if (config.ContractType == typeof(T))
                {
                    Assembly assembly = Assembly.LoadFrom(config.AssemblyName);
                    // GetType returns null for a name it cannot find, and CreateInstance then
                    // throws.
                    Type type = assembly.GetType(config.ClassName);
                    T manager = (T)Activator.CreateInstance(type);
                    LoadedManagers.Add(config.ContractType, manager);
                    return manager;
                }
            }

            throw new ApplicationException(string.Format("Manager not found: {0}",typeof(T).FullName));
        }

        /// <summary>
        /// Configurations are appended. When several target one contract, the earliest added wins
        /// in Resolve.
        /// </summary>
        public void Start(List<ManagerConfiguration> managerConfigs)
        {
            LoadedManagerConfigs.AddRange(managerConfigs);
        }

        public void Close()
        {
        }
    }

    public class ManagerLocatorHelper
    {
        private static IManagerLocator managerLocator;

        /// <summary>
        /// The type argument matters only on the first call; later calls reuse the existing locator
        /// whatever type is given.
        /// </summary>
        public static void Start<TManagerLocatorType>(List<ManagerConfiguration> managerConfigs)
            where TManagerLocatorType : IManagerLocator, new()
        {
            if (managerLocator == null)
                managerLocator = new TManagerLocatorType();

            managerLocator.Start(managerConfigs);
        }

        /// <summary>
        /// managerLocator stays null until Start runs, so a call made earlier throws
        /// NullReferenceException.
        /// </summary>
        public static T Resolve<T>()
        {
            return managerLocator.Resolve<T>();
        }

        public static void Close()
        {
            if (managerLocator != null)
            {
                managerLocator.Close();
            }
        }
    }
}
