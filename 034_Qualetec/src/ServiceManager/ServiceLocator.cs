/*
 * Static front for a single IServiceLocator: Start creates the chosen locator type and hands it
 * the configurations, and the Resolve methods forward to it. Start must run before any Resolve,
 * because the field is null until then. Calling Start again swaps in a new locator that holds only
 * the new configurations and an empty cache.
 */
namespace Qualetec.ServiceManager
{
    using System;
    using System.Collections.Generic;

    public class ServiceLocator
    {
        private static IServiceLocator serviceLocator;

        public static void Start<TServiceLocatorType>(List<ServiceConfiguration> serviceConfigs) where TServiceLocatorType : IServiceLocator, new()
        {
            serviceLocator = new TServiceLocatorType();
            serviceLocator.Start(serviceConfigs);
        }


        public static T Resolve<T>()
        {
            return serviceLocator.Resolve<T>();
        }

        //Implementation of IOC Container for getting runtime instances(Runtime Injection)
        public static T Resolve<T>(params Object[] args)
        {
            return serviceLocator.Resolve<T>(args);
        }

        /// <summary>
        /// Does nothing if Start has not run; otherwise forwards to the locator's Close.
        /// </summary>
        public static void Close()
        {
            if (serviceLocator != null)
            {
                serviceLocator.Close();
            }
        }
    }
}
