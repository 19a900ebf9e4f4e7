/*
 * Contract for a locator that receives service configurations in Start, resolves instances by type
 * with or without constructor arguments, and closes.
 */
using System;
using System.Collections.Generic;

namespace Qualetec.ServiceManager
{
    public interface IServiceLocator
    {
        T Resolve<T>();
        void Start(List<ServiceConfiguration> serviceConfigs);
        void Close();
        T Resolve<T>(params Object[] args);
    }
}
