/*
 * Supplies a caller-owned list with one ServiceConfiguration per business service: Load builds 32
 * of them through one getter each and appends them in a fixed order. Every getter pairs a contract
 * interface, bound at compile time by typeof, with an implementing class name given as a string
 * and the absolute path of Qualetec.DorlaBex.Business.dll beside this loader's own assembly. No
 * state is shared between getters, and each call rebuilds the path and returns a fresh object.
 * Adding a service means writing a getter, listing it in Load and, for typed access, adding the
 * matching property to BusinessServices.
 */
namespace Qualetec.DorlaBex.Business.Loader
{
    using Qualetec.DorlaBex.Business.Contract;
    using Qualetec.ServiceManager;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Implements IServiceLoader and holds no fields, so repeated Load calls behave the same. Each
    /// call appends the full set again, though.
    /// </summary>
    public class BusinessServiceLoader : IServiceLoader
    {
        #region IServiceLoader Members

        /// <summary>
        /// Appends rather than replaces, so entries already in serviceConfigs stay, and a second
        /// call adds another 32, leaving duplicates. A null list throws at the AddRange call. All
        /// 32 getters run while the array is being built, before AddRange is reached, so if any of
        /// them throws, the list is left exactly as it was.
        /// </summary>
        public void Load(List<ServiceConfiguration> serviceConfigs)
        {
            // The array order is the order the entries land in the list: UserCredential first, Gst
            // last. It does not follow the order the getters are declared below; Preference, for
            // example, is declared first but comes sixth here, after Company.
            serviceConfigs.AddRange(new ServiceConfiguration[]
            {
                 GetUserCredentialBusinessServiceConfig(),
                 GetSecurityGroupBusinessServiceConfig(),
                 GetPrivilegeBusinessServiceConfig(),
                  GetLicenseBusinessServiceConfig(),
                  GetCompanyBusinessServiceConfig(),
                  GetPreferenceBusinessServiceConfig(),
                  GetPreferenceValueBusinessServiceConfig(),
                  GetEmployeeBusinessServiceConfig(),
                  GetPaymentTermBusinessServiceConfig(),
                  GetCustomerBusinessServiceConfig(),
                  GetContactBusinessServiceConfig(),
                  GetNoteBusinessServiceConfig(),
                  GetSupplierBusinessServiceConfig(),
                  GetProductItemServiceConfig(),
                  GetVehicleBusinessServiceConfig(),
                  GetBlobBusinessServiceConfig(),
                  GetQuoteBusinessServiceConfig(),
                  GetWorkOrderBusinessServiceConfig(),
                  GetLineItemBusinessServiceConfig(),
                  GetInvoiceBusinessServiceConfig(),
                  GetPurchaseOrderBusinessConfig(),
                  GetSupplierInvoiceBusinessConfig(),
                  GetAuditLogBusinessConfig(),
                  GetRecordLockBusinessConfig(),
                  GetCustomListTypeConfig(),
                  GetInsuranceConfig(),
                  GetProductPriceBookConfig(),
                  GetReportConfig(),
                  GetDocumentConfig(),
                  GetPartsTraderConfig(),
                  GetAccountConfig(),
                  GetGstConfig()

            });
        }


        /// <summary>
        /// AssemblyName is derived from the folder of the assembly running this code, not from the
        /// current directory. If that assembly sits at C:\App\bin\X.dll, GetDirectoryName gives
        /// C:\App\bin and Combine yields C:\App\bin\Qualetec.DorlaBex.Business.dll, so the business
        /// DLL has to be deployed in the same folder as the loader.
        /// </summary>
        private ServiceConfiguration GetPreferenceBusinessServiceConfig()
        {
            // ClassName is a plain string, so the compiler never checks it: renaming the class or
            // its namespace in the business assembly leaves this value stale. ContractType,
            // written with typeof, breaks the build instead.
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                            "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.PreferenceBusiness",
                
                
                ContractType = typeof(IPreferenceBusiness)
            };
        }

        /// <summary>
        /// A separate entry from the preference one. The two contracts each get their own
        /// configuration, even though they share the DLL path.
        /// </summary>
        private ServiceConfiguration GetPreferenceValueBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                            "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.PreferenceValueBusiness",


                ContractType = typeof(IPreferenceValueBusiness)
            };
        }
        /// <summary>
        /// Public, like the security group, privilege and company getters, so code holding a
        /// BusinessServiceLoader can build this one entry without calling Load. Each call still
        /// returns a new object with the path recomputed.
        /// </summary>
        public ServiceConfiguration GetUserCredentialBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                            "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.UserCredentialBusiness",
                ContractType = typeof(IUserCredentialBusiness)
            };
        }

        /// <summary>
        /// Public getter. It is second in the array that Load appends, and it builds a new
        /// configuration on every call.
        /// </summary>
        public ServiceConfiguration GetSecurityGroupBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                            "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.SecurityGroupBusiness",
                ContractType = typeof(ISecurityGroupBusiness)
            };
        }

        /// <summary>
        /// Public getter and third in Load's order. The result has the same DLL path as every other
        /// entry.
        /// </summary>
        public ServiceConfiguration GetPrivilegeBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                            "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.PrivilegeBusiness",
                ContractType = typeof(IPrivilegeBusiness)
            };
        }

        /// <summary>
        /// Private, unlike the three getters before it, so it is reachable only through Load. It is
        /// fourth in the appended list.
        /// </summary>
        private ServiceConfiguration GetLicenseBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                            "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.LicenseBusiness",
                ContractType = typeof(ILicenseBusiness)
            };
        }

        /// <summary>
        /// Public, and the last public getter in this class. All the getters after it are private.
        /// </summary>
        public ServiceConfiguration GetCompanyBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.CompanyBusiness",
                ContractType = typeof(ICompanyBusiness)

            };
        }



        /// <summary>
        /// Listed in Load after the employee entry, so it lands ninth in the list.
        /// </summary>
        private ServiceConfiguration GetPaymentTermBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.PaymentTermBusiness",
                ContractType = typeof(IPaymentTermBusiness)

            };
        }
        /// <summary>
        /// Builds a new configuration with its own copy of the computed path. Nothing is cached
        /// between calls.
        /// </summary>
        private ServiceConfiguration GetCustomerBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),

                ClassName = "Qualetec.DorlaBex.Business.CustomerBusiness",
                ContractType = typeof(ICustomerBusiness)
            };
        }

        /// <summary>
        /// Declared after the customer getter but appended before the payment term and customer
        /// entries.
        /// </summary>
        private ServiceConfiguration GetEmployeeBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.EmployeeBusiness",
                ContractType = typeof(IEmployeeBusiness)
            };
        }
        /// <summary>
        /// Appended right after the customer entry and before the note entry.
        /// </summary>
        private ServiceConfiguration GetContactBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.ContactBusiness",
                ContractType = typeof(IContactBusiness)
            };
        }

        /// <summary>
        /// Pairs the note contract with its implementing class by fully qualified name. That string
        /// must match the type in the DLL exactly.
        /// </summary>
        private ServiceConfiguration GetNoteBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.NoteBusiness",
                ContractType = typeof(INoteBusiness)
            };
        }


        /// <summary>
        /// Appended thirteenth, between the note and product item entries.
        /// </summary>
        private ServiceConfiguration GetSupplierBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.SupplierBusiness",
                ContractType = typeof(ISupplierBusiness)
            };

        }
        /// <summary>
        /// The method name drops "Business", but the entry it returns still names
        /// ProductItemBusiness and IProductItemBusiness.
        /// </summary>
        private ServiceConfiguration GetProductItemServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.ProductItemBusiness",
                ContractType = typeof(IProductItemBusiness)
            };
        }

        /// <summary>
        /// Appended between the product item and blob entries.
        /// </summary>
        private ServiceConfiguration GetVehicleBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.VehicleBusiness",
                ContractType = typeof(IVehicleBusiness)
            };
        }

        /// <summary>
        /// Uses the same shared DLL path as every other entry; no service gets its own assembly.
        /// </summary>
        private ServiceConfiguration GetBlobBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.BlobBusiness",
                ContractType = typeof(IBlobBusiness)
            };
        }

        /// <summary>
        /// Appended after the blob entry and before the work order entry.
        /// </summary>
        private ServiceConfiguration GetQuoteBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.QuoteBusiness",
                ContractType = typeof(IQuoteBusiness)
            };
        }

        /// <summary>
        /// Declared before the invoice and line item getters, and also appended before them.
        /// </summary>
        private ServiceConfiguration GetWorkOrderBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.WorkOrderBusiness",
                ContractType = typeof(IWorkOrderBusiness)
            };
        }

        /// <summary>
        /// Declared before the line item getter but appended after it in Load.
        /// </summary>
        private ServiceConfiguration GetInvoiceBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.InvoiceBusiness",
                ContractType = typeof(IInvoiceBusiness)
            };
        }

        /// <summary>
        /// Appended between the work order and invoice entries, in the reverse of the declaration
        /// order of these two getters.
        /// </summary>
        private ServiceConfiguration GetLineItemBusinessServiceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.LineItemBusiness",
                ContractType = typeof(ILineItemBusiness)
            };
        }
        /// <summary>
        /// Like the three getters that follow, it is named with "BusinessConfig" rather than
        /// "BusinessServiceConfig"; the naming has no effect on the entry it builds.
        /// </summary>
        private ServiceConfiguration GetPurchaseOrderBusinessConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.PurchaseOrderBusiness",
                ContractType = typeof(IPurchaseOrderBusiness)
            };
        }
        /// <summary>
        /// Appended immediately after the purchase order entry.
        /// </summary>
        private ServiceConfiguration GetSupplierInvoiceBusinessConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.SupplierInvoiceBusiness",
                ContractType = typeof(ISupplierInvoiceBusiness)
            };
        }
        /// <summary>
        /// Appended twenty-third, before the record lock entry.
        /// </summary>
        private ServiceConfiguration GetAuditLogBusinessConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.AuditLogBusiness",
                ContractType = typeof(IAuditLogBusiness)
            };

        }
        /// <summary>
        /// Builds the record lock entry, appended before the custom list entry.
        /// </summary>
        private ServiceConfiguration GetRecordLockBusinessConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.RecordLockBusiness",
                ContractType = typeof(IRecordLockBusiness)
            };

        }
        /// <summary>
        /// The method name says CustomListType, but the entry points at CustomListBusiness and
        /// ICustomListBusiness. The accessor in BusinessServices is called CustomList.
        /// </summary>
        private ServiceConfiguration GetCustomListTypeConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.CustomListBusiness",
                ContractType = typeof(ICustomListBusiness)
            };
        }

        /// <summary>
        /// The method name is shorter than what it builds: the entry names InsuranceCompanyBusiness
        /// and IInsuranceCompanyBusiness.
        /// </summary>
        private ServiceConfiguration GetInsuranceConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.InsuranceCompanyBusiness",
                ContractType = typeof(IInsuranceCompanyBusiness)
            };
        }
        /// <summary>
        /// Appended after the insurance entry and before the report entry.
        /// </summary>
        private ServiceConfiguration GetProductPriceBookConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.ProductPriceBookBusiness",
                ContractType = typeof(IProductPriceBookBusiness)
            };
        }

        /// <summary>
        /// Appended twenty-eighth, followed by the document entry.
        /// </summary>
        private ServiceConfiguration GetReportConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.ReportBusiness",
                ContractType = typeof(IReportBusiness)
            };
        }

        /// <summary>
        /// Same single-DLL path rule as every other entry.
        /// </summary>
        private ServiceConfiguration GetDocumentConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.DocumentBusiness",
                ContractType = typeof(IDocumentBusiness)
            };
        }

        /// <summary>
        /// Appended after the document entry and before the account entry.
        /// </summary>
        private ServiceConfiguration GetPartsTraderConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.PartsTraderBusiness",
                ContractType = typeof(IPartsTraderBusiness)
            };
        }
        /// <summary>
        /// Second to last in Load's array.
        /// </summary>
        private ServiceConfiguration GetAccountConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.AccountBusiness",
                ContractType = typeof(IAccountBusiness)
            };
        }

        /// <summary>
        /// The last entry Load appends, making 32 in all.
        /// </summary>
        private ServiceConfiguration GetGstConfig()
        {
            return new ServiceConfiguration
            {
                AssemblyName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                 "Qualetec.DorlaBex.Business.dll"),
                ClassName = "Qualetec.DorlaBex.Business.GstBusiness",
                ContractType = typeof(IGstBusiness)
            };
        }
 
        #endregion
    }
}
