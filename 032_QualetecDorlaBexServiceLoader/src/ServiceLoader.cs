/*
 * Starts the services by loading two loader classes from DLLs in the running assembly's folder,
 * letting each work on one shared configuration list, then starting the service locator with that
 * list. LoadAllServices is the entry point; its call to LoadServiceLoaders builds the loader list
 * and registers the auditor types before any loader runs. CloseAllServices closes the locator and
 * clears the loader list.
 */
using System;
using System.Collections.Generic;
using Qualetec.ServiceManager;
using System.IO;
using System.Reflection;
using Qualetec.ServiceFactory;

namespace Qualetec.DorlaBex.Service.Loader
{
    public class ServiceLoader
    {
        /// <summary>
        /// Set by each LoadAllServices call and reset to null by CloseAllServices.
        /// </summary>
        List<ServiceConfiguration> _serviceLoaders;

        public void LoadAllServices()
        {
            // Every loader receives this same list, so the locator starts with whatever all
            // loaders left in it.
            List<ServiceConfiguration> serviceConfigurations = new List<ServiceConfiguration>();
            LoadServiceLoaders();
            foreach (ServiceConfiguration serviceConfiguration in _serviceLoaders)
            {
                string assemblyName = serviceConfiguration.AssemblyName;
                // Loading the DLL at this absolute path throws if the file is absent, and then no
                // later loader runs.
                Assembly serviceLoader = Assembly.LoadFrom(assemblyName);
                // An unknown class name makes GetType return null, and CreateInstance then throws;
                // the class also needs a public parameterless constructor and must implement
                // IServiceLoader for the cast.
                Type type = serviceLoader.GetType(serviceConfiguration.ClassName);
                IServiceLoader loader = (IServiceLoader)Activator.CreateInstance(type);
                loader.Load(serviceConfigurations);
            }
            ServiceLocator.Start<QualetecServiceLocator>(serviceConfigurations);
        }

        private void LoadServiceLoaders()
        {          
            _serviceLoaders = new List<ServiceConfiguration>();
            // The entries run in list order, so the business loader runs before the repository
            // loader.
            _serviceLoaders.Add(new ServiceConfiguration() { AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Qualetec.DorlaBex.Business.Loader.dll"), ClassName = "Qualetec.DorlaBex.Business.Loader.BusinessServiceLoader", ContractType = typeof(IServiceLoader) });
            _serviceLoaders.Add(new ServiceConfiguration() { AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Qualetec.DorlaBex.Repository.Loader.dll"), ClassName = "Qualetec.DorlaBex.Repository.Loader.RepositoryServiceLoader", ContractType = typeof(IServiceLoader) });

            // These interface-to-class mappings exist before either loader's Load runs.
            ServiceBlock.RegisterType<Auditor.Contract.ICustomerAuditor, Auditor.CustomerAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IVehicleAuditor, Auditor.VehicleAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IEntityContactAuditor, Auditor.EntityContactAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IContactAuditor, Auditor.ContactAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IEmployeeAuditor, Auditor.EmployeeAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.ISupplierAuditor, Auditor.SupplierAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IProductAuditor, Auditor.ProductAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.ICompanyAuditor, Auditor.CompanyAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IVehicleMaintenanceAuditor, Auditor.VehicleMaintenanceAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IUserAuditor, Auditor.UserAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IQuoteAuditor, Auditor.QuoteAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IWorkOrderAuditor, Auditor.WorkOrderAuditor>();
            ServiceBlock.RegisterType<Auditor.Contract.IInvoiceAuditor, Auditor.InvoiceAuditor>();

        }

        public void CloseAllServices()
        {
            // A later LoadAllServices call rebuilds the loader list from scratch.
            ServiceLocator.Close();
            _serviceLoaders = null;
        }
    }
}
