/*
 * Gives callers typed, static access to the 32 business service contracts: each property reads
 * ServiceFactory<T>.Instance for one interface. Every type argument here is one of the interfaces
 * the loader in the same namespace registers as a ContractType, one property per configuration, so
 * adding a service to one list calls for the same change in the other. Nothing is stored in this
 * class, and every read goes back to ServiceFactory.
 */
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.ServiceManager;

namespace Qualetec.DorlaBex.Business.Loader
{
    /// <summary>
    /// Holds only static properties and no fields, so an instance of it carries nothing.
    /// </summary>
    public class BusinessServices
    {
        /// <summary>
        /// Each read calls ServiceFactory again instead of keeping the result here. Callers that
        /// hold the returned reference get whatever object Instance gave at that moment.
        /// </summary>
        public static IUserCredentialBusiness UserCredentialBusiness
        {
            get
            {
                return ServiceFactory<IUserCredentialBusiness>.Instance;

            }
        }

        /// <summary>
        /// The property name adds a "Service" suffix, which UserCredentialBusiness above does not
        /// have. Callers must use the names exactly as declared.
        /// </summary>
        public static ISecurityGroupBusiness SecurityGroupBusinessService
        {
            get
            {
                return ServiceFactory<ISecurityGroupBusiness>.Instance;
            }
        }

        public static IPrivilegeBusiness PrivilegeBusinessService
        {
            get
            {
                return ServiceFactory<IPrivilegeBusiness>.Instance;
            }
        }


        /// <summary>
        /// Preference and preference value are exposed as two separate properties, matching their
        /// two separate loader entries.
        /// </summary>
        public static IPreferenceBusiness PreferenceBusinessService
        {
            get
            {
                return ServiceFactory<IPreferenceBusiness>.Instance;
            }
        }

        public static IPreferenceValueBusiness PreferenceValueBusinessService
        {
            get
            {
                return ServiceFactory<IPreferenceValueBusiness>.Instance;
            }
        }


        public static ILicenseBusiness LicenseBusinessService
        {
            get
            {
                return ServiceFactory<ILicenseBusiness>.Instance;
            }
        }
        public static ICompanyBusiness CompanyBusinessService
        {
            get
            {
                return ServiceFactory<ICompanyBusiness>.Instance;
            }
        }

        public static IEmployeeBusiness EmployeeBusinessService
        {
            get
            {
                return ServiceFactory<IEmployeeBusiness>.Instance;
            }
        }

        public static IPaymentTermBusiness PaymentTermBusinessService
        {
            get
            {
                return ServiceFactory<IPaymentTermBusiness>.Instance;
            }
        }

        public static ICustomerBusiness CustomerBusinessService
        {
            get
            {
                return ServiceFactory<ICustomerBusiness>.Instance;
            }
        }

        /// <summary>
        /// The property is spelled SupplierBuisnessService, and that exact spelling is what callers
        /// compile against.
        /// </summary>
        public static ISupplierBusiness SupplierBuisnessService
        {
            get
            {
                return ServiceFactory<ISupplierBusiness>.Instance;
            }
        }


        public static IVehicleBusiness VehicleBusinessService
        {
            get
            {
                return ServiceFactory<IVehicleBusiness>.Instance;
            }
        }



        public static IContactBusiness ContactBusinessService
        {
            get
            {
                return ServiceFactory<IContactBusiness>.Instance;
            }
        }

        public static INoteBusiness NoteBusinessService
        {
            get
            {
                return ServiceFactory<INoteBusiness>.Instance;
            }
        }

        public static IProductItemBusiness ProductItemBusinessService
        {
            get
            {
                return ServiceFactory<IProductItemBusiness>.Instance;
            }
        }

        public static IBlobBusiness BlobBusinessService
        {
            get
            {
                return ServiceFactory<IBlobBusiness>.Instance;
            }
        }

        /// <summary>
        /// Declared mid-list here, while its loader entry is second to last. The order of these
        /// properties has no bearing on registration order.
        /// </summary>
        public static IAccountBusiness AccountBusinessService
        {
            get
            {
                return ServiceFactory<IAccountBusiness>.Instance;
            }
        }

        public static IGstBusiness GstBusinessService
        {
            get
            {
                return ServiceFactory<IGstBusiness>.Instance;
            }
        }

        public static IQuoteBusiness QuoteBusinessService
        {
            get
            {
                return ServiceFactory<IQuoteBusiness>.Instance;
            }
        }

        /// <summary>
        /// Named WorkOrder with no suffix, like the other short-named properties from here on.
        /// </summary>
        public static IWorkOrderBusiness WorkOrder
        {
            get
            {
                return ServiceFactory<IWorkOrderBusiness>.Instance;
            }
        }

        public static ILineItemBusiness LineItemBusinessService
        {
            get
            {
                return ServiceFactory<ILineItemBusiness>.Instance;
            }
        }

        /// <summary>
        /// Short-named like WorkOrder. Its contract is IInvoiceBusiness.
        /// </summary>
        public static IInvoiceBusiness Invoice
        {
            get
            {
                return ServiceFactory<IInvoiceBusiness>.Instance;
            }
        }
        public static IPurchaseOrderBusiness PurchaseOrder
        {
            get
            {
                return ServiceFactory<IPurchaseOrderBusiness>.Instance;
            }
        }
        public static ISupplierInvoiceBusiness SupplierInvoice
        {
            get
            {
                return ServiceFactory<ISupplierInvoiceBusiness>.Instance;
            }
        }
        public static IAuditLogBusiness AuditLogBusiness
        {
            get
            {
                return ServiceFactory<IAuditLogBusiness>.Instance;
            }
        }
        public static IRecordLockBusiness RecordLock
        {
            get
            {
                return ServiceFactory<IRecordLockBusiness>.Instance;
            }
        }

        /// <summary>
        /// Named after the contract CustomList, not after the loader getter, which is called
        /// GetCustomListTypeConfig.
        /// </summary>
        public static ICustomListBusiness CustomList
        {
            get
            {
                return ServiceFactory<ICustomListBusiness>.Instance;
            }
        }

        /// <summary>
        /// Uses the full InsuranceCompany name, unlike the loader's GetInsuranceConfig.
        /// </summary>
        public static IInsuranceCompanyBusiness InsuranceCompany
        {
            get
            {
                return ServiceFactory<IInsuranceCompanyBusiness>.Instance;
            }
        }

        public static IProductPriceBookBusiness ProductPriceBook
        {
            get
            {
                return ServiceFactory<IProductPriceBookBusiness>.Instance;
            }
        }

        public static IReportBusiness Report
        {
            get
            {
                return ServiceFactory<IReportBusiness>.Instance;
            }
        }

        public static IDocumentBusiness Document
        {
            get
            {
                return ServiceFactory<IDocumentBusiness>.Instance;
            }
        }

        /// <summary>
        /// Last property, and its contract is also registered by the loader's GetPartsTraderConfig.
        /// </summary>
        public static IPartsTraderBusiness PartsTrader
        {
            get
            {
                return ServiceFactory<IPartsTraderBusiness>.Instance;
            }
        }
    }
}
