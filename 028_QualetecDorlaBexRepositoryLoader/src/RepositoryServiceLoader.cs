/*
 * Registers the repository implementations with the service manager and starts the
 * Bamboo.Prevalence engine they share. Load appends a ServiceConfiguration for every getter call
 * in its array. Each one pairs a path to Qualetec.DorlaBex.Repository.Prevalence.dll next to this
 * loader's assembly with a class name and a contract interface. Load then builds the engine in
 * three ordered steps: create a transparent engine over DorlaBexSystem and publish it through
 * RepositorySession.DataContext, take a first snapshot if the data directory holds none, and start
 * a timed SnapshotTaker. The data directory and the snapshot interval are read from static
 * ServiceSessionData values during Load, so those values must be set before Load is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Qualetec.ServiceManager;
using Bamboo.Prevalence.Util;
using Bamboo.Prevalence;
using Bamboo.Prevalence.Implementation;
using Qualetec.ServiceLoader;

namespace Qualetec.DorlaBex.Repository.Loader
{
    /// <summary>
    /// Keeps the engine and its snapshot timer in instance fields for as long as this loader lives.
    /// The engine is also shared through a static, so a second loader, or a second Load on this
    /// one, replaces what other code sees.
    /// </summary>
    public class RepositoryServiceLoader : IServiceLoader
    {
        #region Properties & Variables

        /// <summary>
        /// Written by CreateEngineContext and then used by CreateDatabase and CreateSnapshotTaker.
        /// Those two calls would throw NullReferenceException if they ran before it was set, which
        /// is why LoadRepositoryContext keeps its order.
        /// </summary>
        private PrevalenceEngine _repositoryContext;
        /// <summary>
        /// Only written here, never read. Holding it in a field keeps the periodic snapshot object
        /// reachable for as long as this loader is. Each Load replaces it with a new taker.
        /// </summary>
        private SnapshotTaker _snapshotTaker;

        #endregion

        #region Implements IServiceLoader

        /// <summary>
        /// Fills the caller's list first and starts the engine second. The configurations are plain
        /// descriptors; none of the repository classes they name is loaded or instantiated in this
        /// method. A null list throws at AddRange before any engine work begins. Every call appends
        /// the whole set again and builds a fresh engine.
        /// </summary>
        public void Load(List<ServiceConfiguration> serviceConfigs)
        {
            // AddRange appends after any entries the caller already placed in the list and keeps
            // the array's order. Every getter returns a newly built object, so no two list entries
            // share an instance.
            serviceConfigs.AddRange(
                new ServiceConfiguration[] { 
					GetNumberSettingConfig(), 
					GetUserCredentialRepositoryConfig(),
					GetCompanyRepositoryConfig(), 
					GetSessionRepositoryConfig(),
 					GetPreferenceRepositoryConfig(), 
					GetPreferenceValueRepositoryConfig(), 
					GetPaymentTermRepositoryConfig(), 
					GetCustomerRepositroyConfig(), 
					GetEmployeeRepositoryConfig(),
					GetEmployeeRepositoryConfig(),
					GetInvoiceRepositoryConfig(),
					GetItemCategoryRepositoryConfig(),
					GetLineItemRepositoryConfig(),
					GetPrevilegeRepositoryConfig(),
					GetPurchaseOrderRepositoryConfig(),
					GetQuoteRepositoryConfig(),
					GetSecurityGroupPrevilegeRepositoryConfig(),
					GetSecurityGroupRepositoryConfig(),
					GetSupplierInvoiceRepositoryConfig(),
					GetSupplierRepositoryConfig(),
					GetUserDataItemRepositoryConfig(),
					GetUserSecurityGroupRepositoryConfig(),
					GetVehicleMakeRepositoryConfig(),
					GetVehicleModelRepositoryConfig(),
					GetVehicleRepositoryConfig(),
					GetWorkOrderRepositoryConfig(),
                    GetContactRepositoryConfig(),
                    GetEntityContactRepositoryConfig(),
                    GetNoteRepositoryConfig(),
                    GetProductItemRepositoryConfig(),
                    GetProductInventoryRepositoryConfig(),
                    GetProductKitsetItemRepositoryConfig(),
                    GetBlobRepositoryConfig(),
                    GetLicenseRepositoryConfig(),
                    GetLocationRepositoryConfig(),
                    GetEmployeeJobRepositoryConfig(),
                    GetReceivePaymentRepositoryConfig(),
                    GetInvoicePaymentRepositoryConfig(),
                    GetSupplierInvoicePaymentRepositoryConfig(),
                    GetPaidPaymentRepositoryConfig(),
                    GetAuditLogRepositoryConfig(),
                    GetRecordLockRepositpryConfig(),

                    GetCustomListTypeConfig(),
                    GetCustomListConfig(),

                    GetInsuranceCompanyConfig(),
                    GetQuoteTemplateConfig(),
                    GetWorkOrderTemplateConfig(),
                    GetSmsTemplateConfig(), 
                    GetVehicleMaintenanceConfig(),
                    GetEmailTemplateConfig(),
                    GetProductPriceBookConfig(),
                    GetReportConfig(),
                    GetReportTemplateConfig(),
                    GetSmsLogRepoConfig(),
                    GetInvoiceTemplateConfig(),
                    GetPhotoConfig(),
                    GetWorkOrderRequestLinkRepositoryConfig(),
                    GetPartsTraderOrderConfig(),
                    GetPartsTraderOrderPartConfig(),
                    GetAccountRepositoryConfig(),
                    GetGstRepositoryConfig()
                });

            // Runs after the list has been extended. If engine creation, the snapshot check or the
            // timer setup throws, the caller's list still holds all of the new configurations.
            LoadRepositoryContext();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Keeps a fixed order. The engine has to exist before a snapshot can be taken from it or
        /// scheduled on it. The first-snapshot check runs before the timer starts, so the directory
        /// gets a baseline snapshot before any periodic one.
        /// </summary>
        private void LoadRepositoryContext()
        {
            // Also sets RepositorySession.DataContext, so code reading that static sees the new
            // engine from here on.
            CreateEngineContext();
            // Only writes a snapshot when the directory has none yet. An existing data directory
            // is left as it is.
            CreateDatabase();
            // Starts periodic snapshots for the engine created just above.
            CreateSnapshotTaker();
        }

        private void CreateEngineContext()
        {
            // Bamboo.Prevalence treats the second argument as the prevalence base directory, where
            // it keeps its snapshot and command-log files. The value called a connection string
            // here is therefore a file-system path, not a database connection. The engine holds a
            // DorlaBexSystem as its prevalent system and recovers it from that directory when
            // files exist there.
            _repositoryContext = PrevalenceActivator.CreateTransparentEngine(typeof(Domain.Collections.DorlaBexSystem), GetConnectionConfig());
            // A static assignment, so this engine becomes the shared data context for every user
            // of RepositorySession. A later Load overwrites it with a different engine while this
            // loader's fields still point at the old one.
            RepositorySession.DataContext = _repositoryContext;
        }

        private void CreateDatabase()
        {
            // Reads the connection setting a second time rather than reusing the first read. The
            // check looks at the engine's directory only as long as
            // ServiceSessionData.ConnectionString has not changed in between.
            NumberedFileFinder numberedFileFinder = new NumberedFileFinder(new DirectoryInfo(GetConnectionConfig()));

            // Only snapshot files count here. A directory that holds command logs but no snapshot
            // also takes this branch.
            if (numberedFileFinder.LastSnapshot == null)
            {
                // Serialises the engine's current system state to a new snapshot file in the base
                // directory. On an empty directory, that state is a freshly created
                // DorlaBexSystem.
                _repositoryContext.TakeSnapshot();
            }
        }

        private void CreateSnapshotTaker()
        {
            // The interval is in minutes and may be fractional. A setting of 30 gives 30 minutes,
            // and 0.5 gives 30 seconds. TimeSpan.FromMinutes throws ArgumentException for NaN and
            // OverflowException for values beyond TimeSpan's range or for infinity. The default
            // clean-up policy from the library decides which older snapshot and log files are
            // removed when snapshots are taken.
            _snapshotTaker = new SnapshotTaker(_repositoryContext,
                TimeSpan.FromMinutes(GetSnapshotFrequencyConfig()),
                CleanUpAllFilesPolicy.Default);
        }

        /// <summary>
        /// Returns the static ServiceSessionData.ConnectionString unchanged. It is used as the
        /// prevalence directory both when the engine is created and when existing snapshots are
        /// looked up.
        /// </summary>
        private string GetConnectionConfig()
        {
            return ServiceSessionData.ConnectionString;
        }

        /// <summary>
        /// A double number of minutes, passed straight to TimeSpan.FromMinutes with no range check
        /// here.
        /// </summary>
        private double GetSnapshotFrequencyConfig()
        {
            return ServiceSessionData.SnapshotFrequent;
        }

        #endregion

        #region ServiceConfiguration Methods

        /// <summary>
        /// AssemblyName is the directory of the assembly running this code, joined with the
        /// Prevalence dll's file name. For a loader at bin/Loader.dll, the result is
        /// bin/Qualetec.DorlaBex.Repository.Prevalence.dll, so that dll has to be deployed in the
        /// same folder. The path is worked out again on every call.
        /// </summary>
        private ServiceConfiguration GetNumberSettingConfig()
        {
            // ClassName is a plain string and is not checked at compile time. ContractType goes
            // through typeof, so it must name an interface that exists when this file compiles.
            // Renaming a repository class means editing the string by hand.
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.NumberSettingRepository",
                ContractType = typeof(Contract.INumberSettingRepository)
            };
        }

        /// <summary>
        /// Registers UserCredentialRepository under IUserCredentialRepository, using the same
        /// assembly path rule as every getter in this region.
        /// </summary>
        private ServiceConfiguration GetUserCredentialRepositoryConfig()
        {
            // The class name is fully qualified with the Qualetec.DorlaBex.Repository.Prevalence
            // namespace. A class moved to another namespace inside the dll would no longer match
            // this string.
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.UserCredentialRepository",
                ContractType = typeof(Contract.IUserCredentialRepository)
            };
        }

        /// <summary>
        /// Registers CompanyRepository under ICompanyRepository.
        /// </summary>
        private ServiceConfiguration GetCompanyRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.CompanyRepository",
                ContractType = typeof(Contract.ICompanyRepository)
            };
        }

        /// <summary>
        /// Registers SessionRepository under ISessionRepository. Like every other entry, it points
        /// at the same Prevalence dll as the other registrations.
        /// </summary>
        private ServiceConfiguration GetSessionRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SessionRepository",
                ContractType = typeof(Contract.ISessionRepository)
            };
        }

        /// <summary>
        /// Registers PreferenceRepository. Load adds it immediately before the
        /// PreferenceValueRepository entry.
        /// </summary>
        private ServiceConfiguration GetPreferenceRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PreferenceRepository",
                ContractType = typeof(Contract.IPreferenceRepository)
            };
        }

        /// <summary>
        /// Registers PreferenceValueRepository under IPreferenceValueRepository. This is a separate
        /// contract from IPreferenceRepository, not a second registration of it.
        /// </summary>
        private ServiceConfiguration GetPreferenceValueRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PreferenceValueRepository",
                ContractType = typeof(Contract.IPreferenceValueRepository)
            };
        }

        /// <summary>
        /// Registers PaymentTermRepository under IPaymentTermRepository.
        /// </summary>
        private ServiceConfiguration GetPaymentTermRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PaymentTermRepository",
                ContractType = typeof(Contract.IPaymentTermRepository)
            };
        }

        /// <summary>
        /// Registers CustomerRepository under ICustomerRepository.
        /// </summary>
        private ServiceConfiguration GetCustomerRepositroyConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.CustomerRepository",
                ContractType = typeof(Contract.ICustomerRepository)
            };
        }

        /// <summary>
        /// Registers EmployeeRepository under IEmployeeRepository.
        /// </summary>
        private ServiceConfiguration GetEmployeeRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.EmployeeRepository",
                ContractType = typeof(Contract.IEmployeeRepository)
            };
        }

        /// <summary>
        /// Registers InvoiceRepository. Invoice payments and invoice templates use their own
        /// contracts, registered further down.
        /// </summary>
        private ServiceConfiguration GetInvoiceRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.InvoiceRepository",
                ContractType = typeof(Contract.IInvoiceRepository)
            };
        }

        /// <summary>
        /// Registers ItemCategoryRepository under IItemCategoryRepository.
        /// </summary>
        private ServiceConfiguration GetItemCategoryRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ItemCategoryRepository",
                ContractType = typeof(Contract.IItemCategoryRepository)
            };
        }

        /// <summary>
        /// Registers LineItemRepository under ILineItemRepository.
        /// </summary>
        private ServiceConfiguration GetLineItemRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.LineItemRepository",
                ContractType = typeof(Contract.ILineItemRepository)
            };
        }

        /// <summary>
        /// Registers PrevilegeRepository under IPrevilegeRepository. The class string and the
        /// contract are spelled alike, so changing one spelling means changing the other too.
        /// </summary>
        private ServiceConfiguration GetPrevilegeRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PrevilegeRepository",
                ContractType = typeof(Contract.IPrevilegeRepository)
            };
        }

        /// <summary>
        /// Registers PurchaseOrderRepository under IPurchaseOrderRepository.
        /// </summary>
        private ServiceConfiguration GetPurchaseOrderRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PurchaseOrderRepository",
                ContractType = typeof(Contract.IPurchaseOrderRepository)
            };
        }

        /// <summary>
        /// Registers QuoteRepository. Quote templates have a separate registration built by
        /// GetQuoteTemplateConfig.
        /// </summary>
        private ServiceConfiguration GetQuoteRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.QuoteRepository",
                ContractType = typeof(Contract.IQuoteRepository)
            };
        }

        /// <summary>
        /// Registers SecurityGroupPrevilegeRepository under ISecurityGroupPrevilegeRepository. This
        /// is a contract of its own, distinct from both IPrevilegeRepository and
        /// ISecurityGroupRepository.
        /// </summary>
        private ServiceConfiguration GetSecurityGroupPrevilegeRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SecurityGroupPrevilegeRepository",
                ContractType = typeof(Contract.ISecurityGroupPrevilegeRepository)
            };
        }

        /// <summary>
        /// Registers SecurityGroupRepository under ISecurityGroupRepository.
        /// </summary>
        private ServiceConfiguration GetSecurityGroupRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SecurityGroupRepository",
                ContractType = typeof(Contract.ISecurityGroupRepository)
            };
        }

        /// <summary>
        /// Registers SupplierInvoiceRepository. Payments against supplier invoices go through the
        /// separate SupplierInvoicePaymentRepository entry.
        /// </summary>
        private ServiceConfiguration GetSupplierInvoiceRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SupplierInvoiceRepository",
                ContractType = typeof(Contract.ISupplierInvoiceRepository)
            };
        }

        /// <summary>
        /// Registers SupplierRepository under ISupplierRepository.
        /// </summary>
        private ServiceConfiguration GetSupplierRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SupplierRepository",
                ContractType = typeof(Contract.ISupplierRepository)
            };
        }

        /// <summary>
        /// Registers UserDataItemRepository under IUserDataItemRepository.
        /// </summary>
        private ServiceConfiguration GetUserDataItemRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.UserDataItemRepository",
                ContractType = typeof(Contract.IUserDataItemRepository)
            };
        }

        /// <summary>
        /// Registers UserSecurityGroupRepository under IUserSecurityGroupRepository.
        /// </summary>
        private ServiceConfiguration GetUserSecurityGroupRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.UserSecurityGroupRepository",
                ContractType = typeof(Contract.IUserSecurityGroupRepository)
            };
        }

        /// <summary>
        /// Registers VehicleMakeRepository. Vehicle makes, models and vehicles each get their own
        /// entry and contract.
        /// </summary>
        private ServiceConfiguration GetVehicleMakeRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.VehicleMakeRepository",
                ContractType = typeof(Contract.IVehicleMakeRepository)
            };
        }

        /// <summary>
        /// Registers VehicleModelRepository under IVehicleModelRepository.
        /// </summary>
        private ServiceConfiguration GetVehicleModelRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.VehicleModelRepository",
                ContractType = typeof(Contract.IVehicleModelRepository)
            };
        }

        /// <summary>
        /// Registers VehicleRepository under IVehicleRepository.
        /// </summary>
        private ServiceConfiguration GetVehicleRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.VehicleRepository",
                ContractType = typeof(Contract.IVehicleRepository)
            };
        }

        /// <summary>
        /// Registers WorkOrderRepository. Work-order templates and request links are registered by
        /// their own getters.
        /// </summary>
        private ServiceConfiguration GetWorkOrderRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.WorkOrderRepository",
                ContractType = typeof(Contract.IWorkOrderRepository)
            };
        }

        /// <summary>
        /// Registers ContactRepository under IContactRepository.
        /// </summary>
        private ServiceConfiguration GetContactRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ContactRepository",
                ContractType = typeof(Contract.IContactRepository)
            };
        }

        /// <summary>
        /// Registers EntityContactRepository under IEntityContactRepository, separately from
        /// IContactRepository.
        /// </summary>
        private ServiceConfiguration GetEntityContactRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.EntityContactRepository",
                ContractType = typeof(Contract.IEntityContactRepository)
            };
        }

        /// <summary>
        /// Registers NoteRepository under INoteRepository.
        /// </summary>
        private ServiceConfiguration GetNoteRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.NoteRepository",
                ContractType = typeof(Contract.INoteRepository)
            };
        }

        /// <summary>
        /// Registers ProductItemRepository under IProductItemRepository.
        /// </summary>
        private ServiceConfiguration GetProductItemRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ProductItemRepository",
                ContractType = typeof(Contract.IProductItemRepository)
            };
        }

        /// <summary>
        /// Registers ProductInventoryRepository under IProductInventoryRepository.
        /// </summary>
        private ServiceConfiguration GetProductInventoryRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ProductInventoryRepository",
                ContractType = typeof(Contract.IProductInventoryRepository)
            };
        }

        /// <summary>
        /// The class and contract registered here are ProductKitsetRepository and
        /// IProductKitsetRepository. Neither has the Item that appears in this getter's name.
        /// </summary>
        private ServiceConfiguration GetProductKitsetItemRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ProductKitsetRepository",
                ContractType = typeof(Contract.IProductKitsetRepository)
            };
        }

        /// <summary>
        /// Registers BlobRepository under IBlobRepository.
        /// </summary>
        private ServiceConfiguration GetBlobRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.BlobRepository",
                ContractType = typeof(Contract.IBlobRepository)
            };
        }

        /// <summary>
        /// Registers LicenseRepository under ILicenseRepository.
        /// </summary>
        private ServiceConfiguration GetLicenseRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.LicenseRepository",
                ContractType = typeof(Contract.ILicenseRepository)
            };
        }

        /// <summary>
        /// Registers LocationRepository under ILocationRepository.
        /// </summary>
        private ServiceConfiguration GetLocationRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.LocationRepository",
                ContractType = typeof(Contract.ILocationRepository)
            };
        }

        /// <summary>
        /// Registers EmployeeJobRepository under IEmployeeJobRepository, separately from the
        /// EmployeeRepository entry.
        /// </summary>
        private ServiceConfiguration GetEmployeeJobRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.EmployeeJobRepository",
                ContractType = typeof(Contract.IEmployeeJobRepository)
            };
        }

        /// <summary>
        /// Despite the getter's name, the class and contract registered here are
        /// ReceivablePaymentRepository and IReceivablePaymentRepository.
        /// </summary>
        private ServiceConfiguration GetReceivePaymentRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ReceivablePaymentRepository",
                ContractType = typeof(Contract.IReceivablePaymentRepository)
            };
        }

        /// <summary>
        /// Registers InvoicePaymentRepository under IInvoicePaymentRepository.
        /// </summary>
        private ServiceConfiguration GetInvoicePaymentRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.InvoicePaymentRepository",
                ContractType = typeof(Contract.IInvoicePaymentRepository)
            };
        }

        /// <summary>
        /// Registers SupplierInvoicePaymentRepository under ISupplierInvoicePaymentRepository.
        /// </summary>
        private ServiceConfiguration GetSupplierInvoicePaymentRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SupplierInvoicePaymentRepository",
                ContractType = typeof(Contract.ISupplierInvoicePaymentRepository)
            };
        }

        /// <summary>
        /// The class and contract registered here are PayablePaymentRepository and
        /// IPayablePaymentRepository, not names taken from the getter.
        /// </summary>
        private ServiceConfiguration GetPaidPaymentRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PayablePaymentRepository",
                ContractType = typeof(Contract.IPayablePaymentRepository)
            };
        }

        /// <summary>
        /// Registers AuditLogRepository under IAuditLogRepository.
        /// </summary>
        private ServiceConfiguration GetAuditLogRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.AuditLogRepository",
                ContractType = typeof(Contract.IAuditLogRepository)
            };
        }

        /// <summary>
        /// The class and contract registered here are LockRepository and ILockRepository. The
        /// getter's RecordLock name appears in neither string.
        /// </summary>
        private ServiceConfiguration GetRecordLockRepositpryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.LockRepository",
                ContractType = typeof(Contract.ILockRepository)
            };
        }

        /// <summary>
        /// Registers CustomListTypeRepository under ICustomListTypeRepository. Load adds it
        /// immediately before the CustomListRepository entry.
        /// </summary>
        private ServiceConfiguration GetCustomListTypeConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.CustomListTypeRepository",
                ContractType = typeof(Contract.ICustomListTypeRepository)
            };
        }

        /// <summary>
        /// Registers CustomListRepository under ICustomListRepository, a contract separate from the
        /// list-type one.
        /// </summary>
        private ServiceConfiguration GetCustomListConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.CustomListRepository",
                ContractType = typeof(Contract.ICustomListRepository)
            };
        }

        /// <summary>
        /// Registers InsuranceCompanyRepository under IInsuranceCompanyRepository. From here on,
        /// getter names end in Config rather than RepositoryConfig, but the entries are built the
        /// same way.
        /// </summary>
        private ServiceConfiguration GetInsuranceCompanyConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.InsuranceCompanyRepository",
                ContractType = typeof(Contract.IInsuranceCompanyRepository)
            };
        }

        /// <summary>
        /// Registers QuoteTemplateRepository under IQuoteTemplateRepository.
        /// </summary>
        private ServiceConfiguration GetQuoteTemplateConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.QuoteTemplateRepository",
                ContractType = typeof(Contract.IQuoteTemplateRepository)
            };
        }

        /// <summary>
        /// Registers WorkOrderTemplateRepository under IWorkOrderTemplateRepository.
        /// </summary>
        private ServiceConfiguration GetWorkOrderTemplateConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.WorkOrderTemplateRepository",
                ContractType = typeof(Contract.IWorkOrderTemplateRepository)
            };
        }

        /// <summary>
        /// Registers SmsTemplateRepository under ISmsTemplateRepository.
        /// </summary>
        private ServiceConfiguration GetSmsTemplateConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.SmsTemplateRepository",
                ContractType = typeof(Contract.ISmsTemplateRepository)
            };
        }

        /// <summary>
        /// The class and contract registered here are VehicleMaintenanceDateRepository and
        /// IVehicleMaintenanceDateRepository. Both carry a Date that the getter name lacks.
        /// </summary>
        private ServiceConfiguration GetVehicleMaintenanceConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.VehicleMaintenanceDateRepository",
                ContractType = typeof(Contract.IVehicleMaintenanceDateRepository)
            };
        }

        /// <summary>
        /// Registers EmailTemplateRepository under IEmailTemplateRepository.
        /// </summary>
        private ServiceConfiguration GetEmailTemplateConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.EmailTemplateRepository",
                ContractType = typeof(Contract.IEmailTemplateRepository)
            };
        }

        /// <summary>
        /// Registers ProductPriceBookRepository under IProductPriceBookRepository.
        /// </summary>
        private ServiceConfiguration GetProductPriceBookConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ProductPriceBookRepository",
                ContractType = typeof(Contract.IProductPriceBookRepository)
            };
        }
        
        /// <summary>
        /// Registers ReportRepository. Report templates use the separate entry that follows it in
        /// Load.
        /// </summary>
        private ServiceConfiguration GetReportConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ReportRepository",
                ContractType = typeof(Contract.IReportRepository)
            };
        }

        /// <summary>
        /// Registers ReportTemplateRepository under IReportTemplateRepository.
        /// </summary>
        private ServiceConfiguration GetReportTemplateConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                                                                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.ReportTemplateRepository",
                ContractType = typeof(Contract.IReportTemplateRepository)
            };
        }

        /// <summary>
        /// Despite the SmsLog getter name, the class and contract registered here are
        /// CommunicationLogRepository and ICommunicationLogRepository.
        /// </summary>
        private ServiceConfiguration GetSmsLogRepoConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.CommunicationLogRepository",
                ContractType = typeof(Contract.ICommunicationLogRepository)
            };
        }

        /// <summary>
        /// Registers InvoiceTemplateRepository under IInvoiceTemplateRepository.
        /// </summary>
        private ServiceConfiguration GetInvoiceTemplateConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.InvoiceTemplateRepository",
                ContractType = typeof(Contract.IInvoiceTemplateRepository)
            };
        }

        /// <summary>
        /// Registers PhotoRepository under IPhotoRepository.
        /// </summary>
        private ServiceConfiguration GetPhotoConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PhotoRepository",
                ContractType = typeof(Contract.IPhotoRepository)
            };
        }

        /// <summary>
        /// Registers WorkOrderRequestLinkRepository under IWorkOrderRequestLinkRepository.
        /// </summary>
        private ServiceConfiguration GetWorkOrderRequestLinkRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.WorkOrderRequestLinkRepository",
                ContractType = typeof(Contract.IWorkOrderRequestLinkRepository)
            };
        }

        /// <summary>
        /// Registers PartsTraderOrderRepository under IPartsTraderOrderRepository.
        /// </summary>
        private ServiceConfiguration GetPartsTraderOrderConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PartsTraderOrderRepository",
                ContractType = typeof (Contract.IPartsTraderOrderRepository)
            };
        }
        /// <summary>
        /// Registers PartsTraderOrderPartRepository under its own IPartsTraderOrderPartRepository
        /// contract. This is not a second entry for the order contract above.
        /// </summary>
        private ServiceConfiguration GetPartsTraderOrderPartConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.PartsTraderOrderPartRepository",
                ContractType = typeof (Contract.IPartsTraderOrderPartRepository)
            };
        }

        /// <summary>
        /// Registers AccountRepository under IAccountRepository.
        /// </summary>
        private ServiceConfiguration GetAccountRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.AccountRepository",
                ContractType = typeof (Contract.IAccountRepository)
            };
        }

        /// <summary>
        /// Registers GstRepository under IGstRepository. This is the last entry in Load's array, so
        /// it ends up last among the entries appended to the caller's list.
        /// </summary>
        private ServiceConfiguration GetGstRepositoryConfig()
        {
            return new ServiceConfiguration()
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),
                    "Qualetec.DorlaBex.Repository.Prevalence.dll"),
                ClassName = "Qualetec.DorlaBex.Repository.Prevalence.GstRepository",
                ContractType = typeof (Contract.IGstRepository)
            };
        }

        #endregion
    }
}
