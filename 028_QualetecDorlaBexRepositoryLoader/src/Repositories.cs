/*
 * Gives static access to each repository contract the loader works with. Each property asks
 * ServiceFactory for an implementation of its interface and passes RepositorySession.DataContext
 * as read at that moment. Nothing is stored in the class, so every read reflects the current
 * session context. PrevalenceScriptUpgrader passes PreferenceRepository and
 * PreferenceValueRepository to its unit-of-work calls. Its compiled scripts reference this
 * assembly, so script code can reach these properties too.
 */
using Qualetec.ServiceManager;
using Qualetec.DorlaBex.Repository.Contract;

namespace Qualetec.DorlaBex.Repository.Loader
{
    /// <summary>
    /// Holds no fields, so adding a repository means adding one more property of the same shape,
    /// with its interface as the property type and as the factory's type argument.
    /// </summary>
    public class Repositories
    {
        public static IUserCredentialRepository UserCredentialRepository
        {
            get
            {
                // The context is read on each access, so a repository fetched before
                // RepositorySession.DataContext is assigned gets whatever value the context holds
                // at that time.
                return ServiceFactory<IUserCredentialRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ICompanyRepository CompanyRepository
        {
            get
            {
                // When called from PrevalenceScriptUpgrader, this context is the same object that
                // class casts to PrevalenceEngine, so both work against one prevalent system.
                return ServiceFactory<ICompanyRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISessionRepository SessionRepository
        {
            get
            {
                // The declared type is the interface and the concrete class comes from the
                // factory, so callers can rely only on members of the interface.
                return ServiceFactory<ISessionRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPreferenceRepository PreferenceRepository
        {
            get
            {
                // EnsurePreferenceRowExists reads this property when it registers a newly created
                // company preference, before any upgrade script runs.
                return ServiceFactory<IPreferenceRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPreferenceValueRepository PreferenceValueRepository
        {
            get
            {
                // Read both when the version record is first registered and each time
                // UpdateDatabaseSqlVersion saves a new version, so the factory is called again for
                // every saved script version.
                return ServiceFactory<IPreferenceValueRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPaymentTermRepository PaymentTermRepository
        {
            get
            {
                return ServiceFactory<IPaymentTermRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ICustomerRepository CustomerRepository
        {
            get
            {
                return ServiceFactory<ICustomerRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IEmployeeRepository EmployeeRepository
        {
            get
            {
                return ServiceFactory<IEmployeeRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IInvoiceRepository InvoiceRepository
        {
            get
            {
                return ServiceFactory<IInvoiceRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IItemCategoryRepository ItemCategoryRepository
        {
            get
            {
                return ServiceFactory<IItemCategoryRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ILineItemRepository LineItemRepository
        {
            get
            {
                return ServiceFactory<ILineItemRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPrevilegeRepository PrevilegeRepository
        {
            get
            {
                return ServiceFactory<IPrevilegeRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPurchaseOrderRepository PurchaseOrderRepository
        {
            get
            {
                return ServiceFactory<IPurchaseOrderRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IQuoteRepository QuoteRepository
        {
            get
            {
                return ServiceFactory<IQuoteRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISecurityGroupPrevilegeRepository SecurityGroupPrevilegeRepository
        {
            get
            {
                return ServiceFactory<ISecurityGroupPrevilegeRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISecurityGroupRepository SecurityGroupRepository
        {
            get
            {
                return ServiceFactory<ISecurityGroupRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISupplierInvoiceRepository SupplierInvoiceRepository
        {
            get
            {
                return ServiceFactory<ISupplierInvoiceRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISupplierRepository SupplierRepository
        {
            get
            {
                return ServiceFactory<ISupplierRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IUserDataItemRepository UserDataItemRepository
        {
            get
            {
                // Because nothing is cached, reading a property repeatedly, for example inside a
                // loop, calls the factory every time; keeping the result in a local avoids the
                // repeated calls.
                return ServiceFactory<IUserDataItemRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IUserSecurityGroupRepository UserSecurityGroupRepository
        {
            get
            {
                return ServiceFactory<IUserSecurityGroupRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IVehicleMakeRepository VehicleMakeRepository
        {
            get
            {
                return ServiceFactory<IVehicleMakeRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }
        public static IVehicleModelRepository VehicleModelRepository
        {
            get
            {
                return ServiceFactory<IVehicleModelRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IVehicleRepository VehicleRepository
        {
            get
            {
                return ServiceFactory<IVehicleRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IWorkOrderRepository WorkOrderRepository
        {
            get
            {
                return ServiceFactory<IWorkOrderRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IContactRepository ContactRepository
        {
            get
            {
                return ServiceFactory<IContactRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        /// <summary>
        /// The property name differs from its type: ContactOwnerRepository returns
        /// IEntityContactRepository, so searching by the interface name will not turn up a property
        /// with a matching name.
        /// </summary>
        public static IEntityContactRepository ContactOwnerRepository
        {
            get
            {
                return ServiceFactory<IEntityContactRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

       
        public static INoteRepository NoteRepository
        {
            get
            {
                return ServiceFactory<INoteRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IBlobRepository BlobRepository
        {
            get
            {
                return ServiceFactory<IBlobRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IAccountRepository AccountRepository
        {
            get
            {
                return ServiceFactory<IAccountRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IGstRepository GstRepository
        {
            get
            {
                return ServiceFactory<IGstRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        /// <summary>
        /// ProductRepository returns IProductItemRepository rather than a type named after the
        /// property.
        /// </summary>
        public static IProductItemRepository ProductRepository
        {
            get
            {
                return ServiceFactory<IProductItemRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IProductInventoryRepository ProductInventoryRepository
        {
            get
            {
                return ServiceFactory<IProductInventoryRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IProductKitsetRepository ProductKitsetRepository
        {
            get
            {
                return ServiceFactory<IProductKitsetRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ILicenseRepository LicenseRepository
        {
            get
            {
                return ServiceFactory<ILicenseRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ILocationRepository LocationRepository
        {
            get
            {
                return ServiceFactory<ILocationRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IEmployeeJobRepository EmployeeJobRepository
        {
            get
            {
                return ServiceFactory<IEmployeeJobRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }


        /// <summary>
        /// ReceivePaymentRepository and PayPaymentRepository below return
        /// IReceivablePaymentRepository and IPayablePaymentRepository, so their property names do
        /// not follow their interface names.
        /// </summary>
        public static IReceivablePaymentRepository ReceivePaymentRepository
        {
            get
            {
                return ServiceFactory<IReceivablePaymentRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPayablePaymentRepository PayPaymentRepository
        {
            get
            {
                return ServiceFactory<IPayablePaymentRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        /// <summary>
        /// From here on, property names drop the Repository suffix, but each still returns a
        /// repository interface from the same factory call.
        /// </summary>
        public static IInvoicePaymentRepository InvoicePayment
        {
            get
            {
                return ServiceFactory<IInvoicePaymentRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISupplierInvoicePaymentRepository SupplierInvoicePayment
        {
            get
            {
                return ServiceFactory<ISupplierInvoicePaymentRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IAuditLogRepository AuditLog
        {
            get
            {
                return ServiceFactory<IAuditLogRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        /// <summary>
        /// Returns ILockRepository through the same factory call; this class itself neither takes
        /// nor releases any lock.
        /// </summary>
        public static ILockRepository Lock
        {
            get
            {
                return ServiceFactory<ILockRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ICustomListTypeRepository CustomListType
        {
            get
            {
                return ServiceFactory<ICustomListTypeRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ICustomListRepository CustomList
        {
            get
            {
                return ServiceFactory<ICustomListRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static INumberSettingRepository NumberSetting
        {
            get
            {
                return ServiceFactory<INumberSettingRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IInsuranceCompanyRepository InsuranceCompany
        {
            get
            {
                return ServiceFactory<IInsuranceCompanyRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IQuoteTemplateRepository QuoteTemplate
        {
            get
            {
                return ServiceFactory<IQuoteTemplateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IWorkOrderTemplateRepository WorkOrderTemplate
        {
            get
            {
                return ServiceFactory<IWorkOrderTemplateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static ISmsTemplateRepository SmsTemplate
        {
            get
            {
                return ServiceFactory<ISmsTemplateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IEmailTemplateRepository EmailTemplate
        {
            get
            {
                return ServiceFactory<IEmailTemplateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        /// <summary>
        /// VehicleMaintenance returns IVehicleMaintenanceDateRepository, whose interface name
        /// carries a Date that the property name leaves out.
        /// </summary>
        public static IVehicleMaintenanceDateRepository VehicleMaintenance
        {
            get
            {
                return ServiceFactory<IVehicleMaintenanceDateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IProductPriceBookRepository ProductPriceBook
        {
            get
            {
                return ServiceFactory<IProductPriceBookRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IReportRepository Report
        {
            get
            {
                return ServiceFactory<IReportRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        /// <summary>
        /// Report and ReportTemplate are separate contracts, each fetched by its own factory call;
        /// this class makes no link between them.
        /// </summary>
        public static IReportTemplateRepository ReportTemplate
        {
            get
            {
                return ServiceFactory<IReportTemplateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }


        public static ICommunicationLogRepository CommunicationLog
        {
            get
            {
                return ServiceFactory<ICommunicationLogRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IInvoiceTemplateRepository InvoiceTemplate
        {
            get
            {
                return ServiceFactory<IInvoiceTemplateRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }

        public static IPhotoRepository Photo
        {
            get
            {
                return ServiceFactory<IPhotoRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }


        public static IWorkOrderRequestLinkRepository WorkOrderRequestLink
        {
            get
            {
                return ServiceFactory<IWorkOrderRequestLinkRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }


        public static IPartsTraderOrderRepository PartsTraderOrder
        {
            get
            {
                return ServiceFactory<IPartsTraderOrderRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }


        /// <summary>
        /// Obtained separately from PartsTraderOrder above, so work that touches orders and their
        /// parts holds two independent factory results.
        /// </summary>
        public static IPartsTraderOrderPartRepository PartsTraderOrderPart
        {
            get
            {
                return ServiceFactory<IPartsTraderOrderPartRepository>.CreateInstance(RepositorySession.DataContext);
            }
        }


    }
}
