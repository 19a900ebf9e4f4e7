/*
 * Resolves service instances by contract type, creating each on its first request from a
 * configured assembly and class through reflection, then caching it for later calls. Start appends
 * configurations, and both Resolve overloads search the cache first and then the configurations in
 * order, under one lock. A timer started in the constructor only stops and restarts itself on each
 * elapse until Close sets a flag, after which the next elapse detaches the handler and leaves the
 * timer stopped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Qualetec.ServiceManager
{
    public class QualetecServiceLocator : IServiceLocator
    {
        #region Variables
        /// <summary>
        /// Set by Close; the Elapsed handler reads it to choose between restarting the timer and
        /// detaching itself.
        /// </summary>
        private bool _IsTimerKilled;
        private const int DEFAULT_MILLISECONDS = 1000;

        private List<ServiceConfiguration> _loadedServicesConfigs;
        /// <summary>
        /// Created on first access so it is never null; Start appends to it and Resolve searches it
        /// in insertion order.
        /// </summary>
        private List<ServiceConfiguration> LoadedServicesConfigs
        {
            get
            {
                if (_loadedServicesConfigs == null)
                {
                    _loadedServicesConfigs = new List<ServiceConfiguration>();
                }

                return _loadedServicesConfigs;
            }
        }

        private Dictionary<Type, Object> _loadedServices;
        /// <summary>
        /// Cache keyed by contract type; an entry is added the first time a configured type is
        /// resolved, so later calls return that same object.
        /// </summary>
        private Dictionary<Type, Object> LoadedServices
        {
            get
            {
                if (_loadedServices == null) { _loadedServices = new Dictionary<Type, Object>(); }
                return _loadedServices;
            }
        }

        private System.Timers.Timer _managedServiceTimer = new System.Timers.Timer();

        /// <summary>
        /// Guards both the cache check and the creation, so two threads resolving the same type
        /// cannot both create it and add it twice.
        /// </summary>
        private Object _syncRoot = new Object();
        #endregion

        #region "class methods"
        public QualetecServiceLocator()
        {
            _managedServiceTimer.Elapsed += new System.Timers.ElapsedEventHandler(_managedServiceTimer_Elapsed);
            _managedServiceTimer.Start();
            _IsTimerKilled = false;
        }

        /// <summary>
        /// Stops the timer first so it cannot elapse again while the handler runs, then restarts it
        /// unless Close was called; once killed, the handler removes itself.
        /// </summary>
        void _managedServiceTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                _managedServiceTimer.Stop();
            }
            finally
            {
                if (!_IsTimerKilled)
                {
                    _managedServiceTimer.Start();
                }
                else
                {
                    _managedServiceTimer.Elapsed -= new System.Timers.ElapsedEventHandler(_managedServiceTimer_Elapsed);
                }
            }
        }

        #region "Generic methods"
        /// <summary>
        /// Args reach the constructor only when the instance is first created; if T is already
        /// cached, that object is returned and args are ignored.
        /// </summary>
        public T Resolve<T>(params object[] args)
        {
            lock (_syncRoot)
            {
                foreach (var loadedService in LoadedServices)
                {
                    if (loadedService.Key == typeof(T))
                    {
                        return (T)loadedService.Value;
                    }
                }

                foreach (ServiceConfiguration config in LoadedServicesConfigs)
                {
                    if (config.ContractType == typeof(T))
                    {
                        // Loads the assembly from the configured path and finds the class by name;
                        // the created object must be castable to T.
                        var Obj = (T)Activator.CreateInstance(Assembly.LoadFrom(config.AssemblyName).GetType(config.ClassName), args);
                        LoadedServices.Add(config.ContractType, Obj);

                        return (T)Obj;
                    }
                }

                // Reached when nothing is cached for T and no configuration's ContractType equals
                // T.
                throw new ApplicationException(string.Format("Service not found: {0}", typeof(T).FullName));
            }
        }

        /// <summary>
        /// Same lookup as the overload with arguments, but creation uses the parameterless
        /// constructor.
        /// </summary>
        public T Resolve<T>()
        {
            lock (_syncRoot)
            {
                foreach (var loadedService in LoadedServices)
                {
                    if (loadedService.Key == typeof(T))
                    {
                        return (T)loadedService.Value;
                    }
                }

                foreach (ServiceConfiguration config in LoadedServicesConfigs)
                {
                    if (config.ContractType == typeof(T))
                    {
                        var Obj = (T)Activator.CreateInstance(Assembly.LoadFrom(config.AssemblyName).GetType(config.ClassName));
                        LoadedServices.Add(config.ContractType, Obj);

                        return (T)Obj;
                    }
                }

                throw new ApplicationException(string.Format("Service not found: {0}", typeof(T).FullName));
            }
        }
        #endregion

        public void Start(List<ServiceConfiguration> serviceConfigs)
        {
            // Appends rather than replaces, so for a repeated contract type the earliest
            // configuration wins, because the search stops at the first match.
            LoadedServicesConfigs.AddRange(serviceConfigs);
        }

        /// <summary>
        /// Only sets the flag; the timer stops at its next elapse, and cached services are kept.
        /// </summary>
        public void Close()
        {
            if (_managedServiceTimer != null)
            {
                _IsTimerKilled = true;
            }
        }
        #endregion
    }
}
