/*
 * Produces the table of manager plug-ins the application loads. GetManagerConfigurations calls one
 * private builder per manager and returns their results as a new list. Each builder repeats the
 * same steps: it finds the folder of the assembly that holds this code, joins that folder with the
 * Manager DLL file name, and pairs the resulting path with a manager's namespace-qualified class
 * name and the contract interface type recorded for it. No state is kept between calls, so every
 * call to GetManagerConfigurations rebuilds every path and object.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager
{
    public class WindowManagers
    {

        /// <summary>
        /// Returns a new list on every call, filled by calling each private builder in the order
        /// written here. That order, not the order the builders are declared in, sets each entry's
        /// position. Any exception thrown by a builder propagates out before a list is returned.
        /// </summary>
        public List<ManagerConfiguration> GetManagerConfigurations()
        {
            return new List<ManagerConfiguration>() 
            { 
                GetReportManagerConfig(), 
                GetUserManagerConfig(),
                GetRoleManagerConfig(),
                GetCompanyManagerConfig(),
                GetPreferenceManagerConfig(),
                GetEmployeeManagerConfig(),
                GetPaymentTermManagerConfig(),
                GetClientManagerConfig(),
                GetContactManagerConfig(),
                GetSupplierManagerConfig(),
                GetVehicleManagerConfig(),
                GetVehicleModelManagerConfig(),
                GetVehicleMakeManagerConfig(),
                GetVehicleNoteManagerConfig(),
                GetProductManagerConfig(),
                GetCategoryManagerConfig(),
                GetLocationManagerConfig(),
                GetLineItemManagerConfig(),
                GetQuoteManagerConfig(),
                GetWorkOrderManagerConfig(),
                GetEmployeeJobManagerConfig(),
                GetInvoiceManagerConfig(),
                GetReceivePaymentManagerConfig(),
                GetPurchaseOrderManagerConfig(),
                GetReceiveItemManagerConfig(),
                GetSupplierInvoiceManagerConfig(),
                GetPaySupplierInvoiceManagerConfig(),
                GetCustomListManagerConfig(),
                GetInsuranceCompanyConfig(),
                GetTemplateConfig(),
                GetIssuePaymentConfig(),
                GetAdjustInventoryConfig(),
                GetEmailContactManagerConfig(),
                GetEmailManagerConfig(),
                GetSmsTemplateManagerConfig(),
                GetSmsManagerConfig(),
                GetSmsContactManagerConfig(),
                GetEmailTemplateManagerConfig(),
                GetReportTemplateManagerConfig(),
                GetInvoiceStatementManagerConfig(),
                GetImportManagerConfig(),
                GetDocumentManagerConfig(),
                GetSupplierInvoiceStatementManagerConfig(),
                GetImportExportDataManagerConfig(),
                GetExportDataManagerConfig()
            };
        }

        /// <summary>
        /// Describes the report manager. Like every builder below, it recomputes the folder on each
        /// call instead of caching it, so it follows wherever the executing assembly was loaded
        /// from.
        /// </summary>
        private ManagerConfiguration GetReportManagerConfig()
        {
            // Location is the full file path of the assembly containing WindowManagers.
            // GetDirectoryName strips the file name, so for an assembly at F\X.dll this yields F.
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Joins that folder with the fixed DLL name, giving F\Qualetec.Windows.Manager.dll in
            // the example above. Every builder here uses the same file name.
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            // AssemblyName receives this full file path rather than a bare assembly name.
            // ClassName is a namespace-qualified type name held as a string, so the compiler does
            // not catch a renamed or moved class; ContractType uses typeof, so the compiler does
            // catch a renamed contract.
            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Report.ReportManager",
                ContractType = typeof(IReportManager),
            };

            return (mcfg);
        }

        /// <summary>
        /// Same pattern for the user manager, recorded against IUserManager. Only the class name
        /// string and the contract type differ from the report entry.
        /// </summary>
        private ManagerConfiguration GetUserManagerConfig()
        {

            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.User.UserManager",
                ContractType = typeof(IUserManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Role manager entry. Its class name follows the Manager.Role.RoleManager form, with the
        /// sub-namespace and the class sharing the area name.
        /// </summary>
        private ManagerConfiguration GetRoleManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Role.RoleManager",
                ContractType = typeof(IRoleManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Company manager entry. The DLL path is built exactly as in the report builder, so moving
        /// the Manager DLL away from the executing assembly's folder affects every entry at once.
        /// </summary>
        private ManagerConfiguration GetCompanyManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Company.CompanyManager",
                ContractType = typeof(ICompanyManager)
            };

            return (mcfg);
        }
       
        /// <summary>
        /// Preference manager entry, paired with IPreferenceManager. The returned object is new on
        /// every call, so a caller may change it without touching other results.
        /// </summary>
        private ManagerConfiguration GetPreferenceManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Preference.PreferenceManager",
                ContractType = typeof(IPreferenceManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Employee manager entry. It is sixth in GetManagerConfigurations, well ahead of the
        /// employee job entry, which comes much later.
        /// </summary>
        private ManagerConfiguration GetEmployeeManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Employee.EmployeeManager",
                ContractType = typeof(IEmployeeManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Payment term manager entry. The class sits in the PaymentTerm sub-namespace and is
        /// recorded against IPaymentTermManager.
        /// </summary>
        private ManagerConfiguration GetPaymentTermManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.PaymentTerm.PaymentTermManager",
                ContractType = typeof(IPaymentTermManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// The builder is named for clients, but the entry names
        /// Qualetec.Windows.Manager.Customer.CustomerManager and the ICustomerManager contract.
        /// Look under Customer when searching for the class it refers to.
        /// </summary>
        private ManagerConfiguration GetClientManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Customer.CustomerManager",
                ContractType = typeof(ICustomerManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Contact manager entry with IContactManager. It is separate from the email and SMS
        /// contact entries built further down, which name other classes.
        /// </summary>
        private ManagerConfiguration GetContactManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Contact.ContactManager",
                ContractType = typeof(IContactManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Supplier manager entry. Supplier invoices, their statements and their payments each get
        /// their own entries below.
        /// </summary>
        private ManagerConfiguration GetSupplierManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Supplier.SupplierManager",
                ContractType = typeof(ISupplierManager)
            };

            return (mcfg);
        }
        
        /// <summary>
        /// Vehicle manager entry. The model and make entries that follow share its Vehicle
        /// sub-namespace but name separate classes and contracts.
        /// </summary>
        private ManagerConfiguration GetVehicleManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Vehicle.VehicleManager",
                ContractType = typeof(IVehicleManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Vehicle model entry. The class string is Qualetec.Windows.Manager.Vehicle.ModelManager
        /// and the contract is IModelManager; neither type name carries a Vehicle prefix.
        /// </summary>
        private ManagerConfiguration GetVehicleModelManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Vehicle.ModelManager",
                ContractType = typeof(IModelManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Vehicle make entry pointing at Qualetec.Windows.Manager.Vehicle.MakeManager with
        /// IMakeManager. MakeManager declares IMakeManager among its base types, so the recorded
        /// contract matches that class.
        /// </summary>
        private ManagerConfiguration GetVehicleMakeManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Vehicle.MakeManager",
                ContractType = typeof(IMakeManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Named as a vehicle note builder, but the class string is
        /// Qualetec.Windows.Manager.Note.NoteManager, in a Note sub-namespace rather than Vehicle,
        /// with the INoteManager contract.
        /// </summary>
        private ManagerConfiguration GetVehicleNoteManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Note.NoteManager",
                ContractType = typeof(INoteManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Product manager entry. The adjust-inventory entry below uses the same Product
        /// sub-namespace for a different class.
        /// </summary>
        private ManagerConfiguration GetProductManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Product.ProductManager",
                ContractType = typeof(IProductManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Category manager entry, recorded against ICategoryManager and placed right after
        /// products in the returned list.
        /// </summary>
        private ManagerConfiguration GetCategoryManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Category.CategoryManager",
                ContractType = typeof(ICategoryManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Location manager entry. Like the others it hard-codes the DLL file name, so a renamed
        /// Manager DLL needs every builder updated.
        /// </summary>
        private ManagerConfiguration GetLocationManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Location.LocationManager",
                ContractType = typeof(ILocationManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Line item manager entry. It sits in the list just before the quote, work order and
        /// invoice-related entries.
        /// </summary>
        private ManagerConfiguration GetLineItemManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.LineItem.LineItemManager",
                ContractType = typeof(ILineItemManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Quote manager entry paired with IQuoteManager. Its ClassName spells out the full
        /// namespace Qualetec.Windows.Manager.Quote followed by the class name QuoteManager.
        /// </summary>
        private ManagerConfiguration GetQuoteManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Quote.QuoteManager",
                ContractType = typeof(IQuoteManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Work order entry. The named class WorkOrderManager declares IWorkOrderManager, which
        /// matches the recorded contract, and passes a WorkOrderFormHolder to its base.
        /// </summary>
        private ManagerConfiguration GetWorkOrderManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.WorkOrder.WorkOrderManager",
                ContractType = typeof(IWorkOrderManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Employee job entry. It has its own EmployeeJob sub-namespace rather than sitting under
        /// Employee.
        /// </summary>
        private ManagerConfiguration GetEmployeeJobManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.EmployeeJob.EmployeeJobManager",
                ContractType = typeof(IEmployeeJobManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Invoice manager entry. The invoice statement builder declared next is listed far later
        /// in GetManagerConfigurations, so declaration order here says nothing about list order.
        /// </summary>
        private ManagerConfiguration GetInvoiceManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Invoice.InvoiceManager",
                ContractType = typeof(IInvoiceManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Invoice statement entry. Its class shares the Invoice sub-namespace with InvoiceManager
        /// but has a separate IInvoiceStatementManager contract.
        /// </summary>
        private ManagerConfiguration GetInvoiceStatementManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Invoice.InvoiceStatementManager",
                ContractType = typeof(IInvoiceStatementManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Receive payment entry, recorded against IReceivePaymentManager in the ReceivePayment
        /// sub-namespace.
        /// </summary>
        private ManagerConfiguration GetReceivePaymentManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.ReceivePayment.ReceivePaymentManager",
                ContractType = typeof(IReceivePaymentManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Purchase order entry. It and the receive item entry that follows are also adjacent in
        /// the returned list.
        /// </summary>
        private ManagerConfiguration GetPurchaseOrderManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.PurchaseOrder.PurchaseOrderManager",
                ContractType = typeof(IPurchaseOrderManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Receive item entry with IReceiveItemManager. The path and the class string are both
        /// plain data, and nothing in this builder checks that the file or the class exists.
        /// </summary>
        private ManagerConfiguration GetReceiveItemManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.ReceiveItem.ReceiveItemManager",
                ContractType = typeof(IReceiveItemManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Supplier invoice entry. The supplier invoice statement class declared later shares its
        /// SupplierInvoice sub-namespace.
        /// </summary>
        private ManagerConfiguration GetSupplierInvoiceManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.SupplierInvoice.SupplierInvoiceManager",
                ContractType = typeof(ISupplierInvoiceManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Pay supplier invoice entry, with its own PaySupplierInvoice sub-namespace and the
        /// IPaySupplierInvoiceManager contract.
        /// </summary>
        private ManagerConfiguration GetPaySupplierInvoiceManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.PaySupplierInvoice.PaySupplierInvoiceManager",
                ContractType = typeof(IPaySupplierInvoiceManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Custom list entry, paired with ICustomListManager and placed right after the supplier
        /// payment entry in the list.
        /// </summary>
        private ManagerConfiguration GetCustomListManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.CustomList.CustomListManager",
                ContractType = typeof(ICustomListManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Insurance company entry. Unlike most builders, its name drops the Manager suffix, and
        /// its class sits in an Insurance sub-namespace as InsuranceCompanyManager.
        /// </summary>
        private ManagerConfiguration GetInsuranceCompanyConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Insurance.InsuranceCompanyManager",
                ContractType = typeof(IInsuranceCompanyManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Template manager entry. Email, SMS and report templates each have separate entries with
        /// their own contracts.
        /// </summary>
        private ManagerConfiguration GetTemplateConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Template.TemplateManager",
                ContractType = typeof(ITemplateManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Issue payment entry, pointing at IssuePayment.IssuePaymentManager with
        /// IIssuePaymentManager. Like the template and insurance builders, its name has no Manager
        /// suffix.
        /// </summary>
        private ManagerConfiguration GetIssuePaymentConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.IssuePayment.IssuePaymentManager",
                ContractType = typeof(IIssuePaymentManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Adjust inventory entry. Its class lives in the Product sub-namespace next to
        /// ProductManager, not in an AdjustInventory sub-namespace.
        /// </summary>
        private ManagerConfiguration GetAdjustInventoryConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Product.AdjustInventoryManager",
                ContractType = typeof(IAdjustInventoryManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Email contact entry. The email contact, email and email template classes all share the
        /// Email sub-namespace.
        /// </summary>
        private ManagerConfiguration GetEmailContactManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Email.EmailContactManager",
                ContractType = typeof(IEmailContactManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Email manager entry with IEmailManager, listed directly after the email contact entry.
        /// </summary>
        private ManagerConfiguration GetEmailManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Email.EmailManager",
                ContractType = typeof(IEmailManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// SMS template entry. The class string uses upper-case SMS in both the namespace and
        /// SMSTemplateManager, and the contract is ISMSTemplateManager, so edits should keep the
        /// casing exactly as written.
        /// </summary>
        private ManagerConfiguration GetSmsTemplateManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.SMS.SMSTemplateManager",
                ContractType = typeof(ISMSTemplateManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// SMS manager entry. The namespace is upper-case SMS, while the class is SmsManager and
        /// the contract ISmsManager, which differs from the template entry above.
        /// </summary>
        private ManagerConfiguration GetSmsManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.SMS.SmsManager",
                ContractType = typeof(ISmsManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// SMS contact entry, SMS.SmsContactManager with ISmsContactManager, following the same
        /// mixed casing as the SMS manager.
        /// </summary>
        private ManagerConfiguration GetSmsContactManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.SMS.SmsContactManager",
                ContractType = typeof(ISmsContactManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Email template entry. It appears in the list after the SMS entries, although its Email
        /// siblings come before them.
        /// </summary>
        private ManagerConfiguration GetEmailTemplateManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Email.EmailTemplateManager",
                ContractType = typeof(IEmailTemplateManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Report template entry, placed in the Report sub-namespace beside ReportManager with a
        /// separate IReportTemplateManager contract.
        /// </summary>
        private ManagerConfiguration GetReportTemplateManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Report.ReportTemplateManager",
                ContractType = typeof(IReportTemplateManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Import manager entry with IImportManager. The import-export data entry below names a
        /// different class in a Data sub-namespace.
        /// </summary>
        private ManagerConfiguration GetImportManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Import.ImportManager",
                ContractType = typeof(IImportManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Document manager entry paired with IDocumentManager, listed between the import and
        /// supplier invoice statement entries.
        /// </summary>
        private ManagerConfiguration GetDocumentManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Document.DocumentManager",
                ContractType = typeof(IDocumentManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Supplier invoice statement entry, sharing the SupplierInvoice sub-namespace with the
        /// supplier invoice manager.
        /// </summary>
        private ManagerConfiguration GetSupplierInvoiceStatementManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.SupplierInvoice.SupplierInvoiceStatementManager",
                ContractType = typeof(ISupplierInvoiceStatementManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Import-export data entry: Data.ImportExportDataManager, recorded against
        /// IImportExportDataManager.
        /// </summary>
        private ManagerConfiguration GetImportExportDataManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Data.ImportExportDataManager",
                ContractType = typeof(IImportExportDataManager)
            };

            return (mcfg);
        }

        /// <summary>
        /// Builds the last entry in the returned list. Although the builder is named for export
        /// data, the entry names Export.ExportManager and the IExportManager contract.
        /// </summary>
        private ManagerConfiguration GetExportDataManagerConfig()
        {
            string asmLoadFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string asmPath = Path.Combine(asmLoadFolder, "Qualetec.Windows.Manager.dll");

            ManagerConfiguration mcfg = new ManagerConfiguration()
            {
                AssemblyName = asmPath,
                ClassName = "Qualetec.Windows.Manager.Export.ExportManager",
                ContractType = typeof(IExportManager)
            };

            return (mcfg);
        }

    }
}
