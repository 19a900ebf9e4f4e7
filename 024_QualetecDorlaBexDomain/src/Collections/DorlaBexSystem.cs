/*
 * Keeps one collection per kind of domain record and exposes each through a read-only property.
 * Each property creates its collection the first time it is read and returns that same instance
 * from then on, so callers change records by changing the returned collection, never by assigning
 * a new one. The constructor builds nothing, so a new instance allocates no collections until a
 * property is touched, and a loaded instance whose field came back null gets an empty collection
 * on its next read. The class is serializable, so the whole graph of collections can be written
 * out and read back. It derives from MarshalByRefObject, so callers in another application domain
 * reach this one instance through a proxy rather than a copy.
 */
using System;
using System.Collections.Concurrent;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.Collections
{
    /// <summary>
    /// Serializable lets a formatter write every collection field as part of the object graph; a
    /// field still null because its property was never read is written as null and recreated by its
    /// getter on the next read after loading.
    /// </summary>
    [Serializable]
    public class DorlaBexSystem : MarshalByRefObject
    {
        /// <summary>
        /// Each backing field stays null until its getter first runs, so code inside this class
        /// that reads a field directly instead of through its property must allow for null.
        /// </summary>
        private CompanyCollection _companies;
        private CustomerCollection _customers;
        private PaymentTermCollection _paymentTerms;
        private EmployeeCollection _employees;
        private InvoiceCollection _invoices;
        private ItemCategoryCollection _itemCategories;
        private LineItemCollection _lineItems;
        private PurchaseOrderCollection _purchaseOrders;
        private SecurityGroupCollection _securityGroups;
        private SecurityGroupPrevilegeCollection _securityGroupPrevileges;
        /// <summary>
        /// Backs the Suppliers property; the field is named _uppliers, so search for that name when
        /// tracing it.
        /// </summary>
        private SupplierCollection _uppliers;
        private UserDataItemCollection _userDataItems;
        /// <summary>
        /// Backs UserSecurityGroups; the field name is singular while the property is plural.
        /// </summary>
        private UserSecurityGroupCollection _userSecurityGroup;
        private VehicleCollection _vehicles;
        /// <summary>
        /// Backs VehicleMakes; again a singular field behind a plural property.
        /// </summary>
        private VehicleMakeCollection _vehicleMake;
        private VehicleModelCollection _vehicleModels;
        private WorkOrderCollection _workOrders;
        private PreferenceCollection _preferences;
        /// <summary>
        /// Backs the PreferenceValues property, whose name drops the Collection suffix the field
        /// carries.
        /// </summary>
        private PreferenceValuesCollection _preferenceValuesCollection;
        private SessionCollection _applicationSessions;
        /// <summary>
        /// Backs Numbers, the one collection here that also hands out formatted sequence numbers
        /// through NextNumber.
        /// </summary>
        private NumberCollection _numberCollection;
        private ContactCollection _contacts;
        private EntityContactCollection _entityContacts;
        private NoteCollection _notes;
        private UserCredentialCollection _userCredentials;
        private PrivilegeCollection _privileges;
        private ProductItemCollection _productItems;
        private BlobCollection _blobs;
        private AccountCollection _accounts;
        private BankCollection _banks;
        private GstCollection _gsts;
        private ProductSupplierCollection _productSuppliers;
        private LicenseCollection _licenses;
        private LocationCollection _locations;
        private ProductInventoryCollection _productInventories;
        private ProductKitItemCollection _productKitItems;
        private QuoteCollection _quotes;
        private EmployeeJobCollection _employeeJobs;
        private PaymentCollection _payments;
        private InvoicePaymentCollection _invoicePayments;
        private PaymentMethodCollection _paymentMethods;
        private SupplierInvoiceCollection _supplierInvoices;
        private AuditLogCollection _auditLogs;
        private LockCollection _locks;
        private CustomListTypeCollection _customListTypes;
        /// <summary>
        /// Backs CustomList; it is separate from _customListTypes, which backs CustomListTypes.
        /// </summary>
        private CustomListCollection _customList;
        private InsuranceCompanyCollection _insuranceCompanies;
        private QuoteTemplateCollection _quoteTemplates;
        private WorkOrderTemplateCollection _workOrderTemplates;
        private SmsTemplateCollection _smsTemplates;
        private EmailTemplateCollection _emailTemplates;
        private VehicleMaintenanceDateCollection _vehicleMaintenanceDates;
        private ProductPriceBookCollection _productPriceBooks;
        private ReportCollection _reports;
        private ReportTemplateCollections _reportTemplates;
        private CommunicationLogCollection _communicationLogs;
        private InvoiceTemplateCollection _invoiceTemplates;
        private PhotoCollection _photos;
        private WorkOrderPurchaseOrderLinkCollection _workOrderPurchaseOrderLinks;
        private PartsTraderOrderCollection _partsTraderOrders;
        private PartsTraderOrderPartCollection _partsTraderOrderParts;

        /// <summary>
        /// Leaves every field null; each collection is made later by its own getter, so adding a
        /// new collection means adding a field and a getter, with no change here.
        /// </summary>
        public DorlaBexSystem()
        {
            
        }

        /// <summary>
        /// After the first read, every read returns the same CompanyCollection; only a read that
        /// finds the field null allocates.
        /// </summary>
        public CompanyCollection Companies
        {
            // There is no setter, so callers can change the collection's contents but cannot swap
            // in a different instance.
            get
            {
                // A null field means either that this instance has never read the property or that
                // the field was null when the object was loaded; both cases get a new empty
                // collection.
                if (_companies == null)
                {
                    _companies = new CompanyCollection();
                }
                // Returning the stored field rather than a fresh object is what makes changes made
                // through one caller's reference visible to every later reader.
                return _companies;
            }
        }

        /// <summary>
        /// Holds IApplicationSession items; the property is ApplicationSessions, its type
        /// SessionCollection and its field _applicationSessions.
        /// </summary>
        public SessionCollection ApplicationSessions
        {
            get
            {
                if (_applicationSessions == null)
                {
                    _applicationSessions = new SessionCollection();
                }
                return _applicationSessions;
            }
        }

        /// <summary>
        /// Holds IPreference items; IPreferenceValue items are kept apart in the PreferenceValues
        /// collection.
        /// </summary>
        public PreferenceCollection Preferences
        {
            get
            {
                if (_preferences == null)
                {
                    _preferences = new PreferenceCollection();
                }
                return _preferences;
            }
        }

        /// <summary>
        /// Holds IPreferenceValue items in the field _preferenceValuesCollection.
        /// </summary>
        public PreferenceValuesCollection PreferenceValues
        {
            get
            {
                if (_preferenceValuesCollection == null)
                {
                    _preferenceValuesCollection = new PreferenceValuesCollection();
                }
                return _preferenceValuesCollection;
            }
        }


        /// <summary>
        /// NumberCollection holds concrete NumberSetting objects, not interface items, and adds
        /// NextNumber, which advances a setting's counter in place. Because this getter always
        /// returns the shared instance, every NextNumber call made through it advances the same
        /// counters.
        /// </summary>
        public NumberCollection Numbers
        {
            get
            {
                if (_numberCollection == null)
                {
                    _numberCollection = new NumberCollection();
                }
                return _numberCollection;
            }
        }

        public CustomerCollection Customers
        {
            get
            {
                if (_customers == null)
                {
                    _customers = new CustomerCollection();
                }
                return _customers;
            }
        }

        /// <summary>
        /// Holds IPaymentTerm items.
        /// </summary>
        public PaymentTermCollection PaymentTerms
        {
            get
            {
                if (_paymentTerms == null)
                {
                    _paymentTerms = new PaymentTermCollection();
                }
                return _paymentTerms;
            }
        }

        public EmployeeCollection Employees
        {
            get
            {
                if (_employees == null)
                {
                    _employees = new EmployeeCollection();
                }
                return _employees;
            }
        }

        public InvoiceCollection Invoices
        {
            get
            {
                if (_invoices == null)
                {
                    _invoices = new InvoiceCollection();
                }
                return _invoices;
            }
        }

        public ItemCategoryCollection ItemCategories
        {
            get
            {
                if (_itemCategories == null)
                {
                    _itemCategories = new ItemCategoryCollection();
                }
                return _itemCategories;
            }
        }

        public LineItemCollection LineItems
        {
            get
            {
                if (_lineItems == null)
                {
                    _lineItems = new LineItemCollection();
                }
                return _lineItems;
            }
        }

        /// <summary>
        /// Holds IPurchaseOrder items; the separate WorkOrderPurchaseOrderLinks collection has its
        /// own field and type.
        /// </summary>
        public PurchaseOrderCollection PurchaseOrders
        {
            get
            {
                if (_purchaseOrders == null)
                {
                    _purchaseOrders = new PurchaseOrderCollection();
                }
                return _purchaseOrders;
            }
        }

        /// <summary>
        /// Holds ISecurityGroup items; IUserSecurityGroup and ISecurityGroupPrevilege items sit in
        /// their own collections below.
        /// </summary>
        public SecurityGroupCollection SecurityGroups
        {
            get
            {
                if (_securityGroups == null)
                {
                    _securityGroups = new SecurityGroupCollection();
                }
                return _securityGroups;
            }
        }

        /// <summary>
        /// Holds ISecurityGroupPrevilege items; the spelling Previlege is part of the type and
        /// property names, while the Privileges property further down uses Privilege.
        /// </summary>
        public SecurityGroupPrevilegeCollection SecurityGroupPrevileges
        {
            get
            {
                if (_securityGroupPrevileges == null)
                {
                    _securityGroupPrevileges = new SecurityGroupPrevilegeCollection();
                }
                return _securityGroupPrevileges;
            }
        }

        /// <summary>
        /// Holds ISupplier items, stored in the field _uppliers.
        /// </summary>
        public SupplierCollection Suppliers
        {
            get
            {
                if (_uppliers == null)
                {
                    _uppliers = new SupplierCollection();
                }
                return _uppliers;
            }
        }

        /// <summary>
        /// Holds IUserDataItem items.
        /// </summary>
        public UserDataItemCollection UserDataItems
        {
            get
            {
                if (_userDataItems == null)
                {
                    _userDataItems = new UserDataItemCollection();
                }
                return _userDataItems;
            }
        }

        /// <summary>
        /// Holds IUserSecurityGroup items, stored in the singular field _userSecurityGroup.
        /// </summary>
        public UserSecurityGroupCollection UserSecurityGroups
        {
            get
            {
                if (_userSecurityGroup == null)
                {
                    _userSecurityGroup = new UserSecurityGroupCollection();
                }
                return _userSecurityGroup;
            }
        }

        /// <summary>
        /// Holds IVehicle items; makes and models are kept in the two collections that follow.
        /// </summary>
        public VehicleCollection Vehicles
        {
            get
            {
                if (_vehicles == null)
                {
                    _vehicles = new VehicleCollection();
                }
                return _vehicles;
            }
        }

        /// <summary>
        /// Holds IVehicleMake items, stored in the field _vehicleMake.
        /// </summary>
        public VehicleMakeCollection VehicleMakes
        {
            get
            {
                if (_vehicleMake == null)
                {
                    _vehicleMake = new VehicleMakeCollection();
                }
                return _vehicleMake;
            }
        }

        /// <summary>
        /// Holds IVehicleModel items.
        /// </summary>
        public VehicleModelCollection VehicleModels
        {
            get
            {
                if (_vehicleModels == null)
                {
                    _vehicleModels = new VehicleModelCollection();
                }
                return _vehicleModels;
            }
        }

        /// <summary>
        /// Holds IWorkOrder items.
        /// </summary>
        public WorkOrderCollection WorkOrders
        {
            get
            {
                if (_workOrders == null)
                {
                    _workOrders = new WorkOrderCollection();
                }
                return _workOrders;
            }
        }

        public ContactCollection Contacts
        {
            get
            {
                if (_contacts == null)
                {
                    _contacts = new ContactCollection();
                }
                return _contacts;
            }
        }
        /// <summary>
        /// A separate collection from Contacts, with its own field and type, created on its own
        /// first read.
        /// </summary>
        public EntityContactCollection EntityContacts
        {
            get
            {
                if (_entityContacts == null)
                {
                    _entityContacts = new EntityContactCollection();
                }
                return _entityContacts;
            }
        }

        /// <summary>
        /// Holds INote items.
        /// </summary>
        public NoteCollection Notes
        {
            get
            {
                if (_notes == null)
                {
                    _notes = new NoteCollection();
                }
                return _notes;
            }
        }
        public UserCredentialCollection UserCredentials
        {
            get
            {
                if (_userCredentials == null)
                {
                    _userCredentials = new UserCredentialCollection();
                }
                return _userCredentials;
            }
        }

        /// <summary>
        /// Separate from SecurityGroupPrevileges: a different field, type and spelling.
        /// </summary>
        public PrivilegeCollection Privileges
        {
            get
            {
                if (_privileges == null)
                {
                    _privileges = new PrivilegeCollection();
                }
                return _privileges;
            }
        }
        public ProductItemCollection ProductItems
        {
            get
            {
                if (_productItems == null)
                {
                    _productItems = new ProductItemCollection();
                }
                return _productItems;
            }
        }

        public BlobCollection Blobs
        {
            get
            {
                if (_blobs == null)
                {
                    _blobs = new BlobCollection();
                }
                return _blobs;
            }
        }
        public AccountCollection Accounts
        {
            get
            {
                if (_accounts == null)
                {
                    _accounts = new AccountCollection();
                }
                return _accounts;
            }
        }
        public BankCollection Banks
        {
            get
            {
                if (_banks == null)
                {
                    _banks = new BankCollection();
                }
                return _banks;
            }
        }

        public GstCollection Gsts
        {
            get
            {
                if (_gsts == null)
                {
                    _gsts = new GstCollection();
                }
                return _gsts;
            }
        }

        public ProductSupplierCollection ProductSuppliers
        {
            get
            {
                if (_productSuppliers == null)
                {
                    _productSuppliers = new ProductSupplierCollection();
                }
                return _productSuppliers;
            }
        }
        public LicenseCollection Licenses
        {
            get
            {
                if (_licenses == null)
                {
                    _licenses = new LicenseCollection();
                }
                return _licenses;
            }
        }

        public LocationCollection Locations
        {
            get
            {
                if (_locations == null)
                {
                    _locations = new LocationCollection();
                }
                return _locations;
            }
        }

        public ProductInventoryCollection ProductInventories
        {
            get
            {
                if (_productInventories == null)
                {
                    _productInventories = new ProductInventoryCollection();
                }
                return _productInventories;
            }
        }

        public ProductKitItemCollection ProductKitItems
        {
            get
            {
                if (_productKitItems == null)
                {
                    _productKitItems = new ProductKitItemCollection();
                }
                return _productKitItems;
            }
        }

        public QuoteCollection Quotes
        {
            get
            {
                if (_quotes == null)
                {
                    _quotes = new QuoteCollection();
                }
                return _quotes;
            }
        }

        public EmployeeJobCollection EmployeeJobs
        {
            get
            {
                if (_employeeJobs == null)
                {
                    _employeeJobs = new EmployeeJobCollection();
                }
                return _employeeJobs;
            }
        }

        public PaymentCollection Payments
        {
            get
            {
                if (_payments == null)
                {
                    _payments = new PaymentCollection();
                }
                return _payments;
            }
        }

        public InvoicePaymentCollection InvoicePayments
        {
            get
            {
                if (_invoicePayments == null)
                {
                    _invoicePayments = new InvoicePaymentCollection();
                }
                return _invoicePayments;
            }
        }

        public PaymentMethodCollection PaymentMethods
        {
            get
            {
                if (_paymentMethods == null)
                {
                    _paymentMethods = new PaymentMethodCollection();
                }
                return _paymentMethods;
            }
        }

        public SupplierInvoiceCollection SupplierInvoices
        {
            get
            {
                if (_supplierInvoices == null)
                {
                    _supplierInvoices = new SupplierInvoiceCollection();
                }
                return _supplierInvoices;
            }
        }
        public AuditLogCollection AuditLogs
        {
            get
            {
                if (_auditLogs == null)
                {
                    _auditLogs = new AuditLogCollection();
                }
                return _auditLogs;
            }
        }

        public LockCollection Locks
        {
            get
            {
                if (_locks == null)
                {
                    _locks = new LockCollection();
                }
                return _locks;
            }
        }

        public CustomListTypeCollection CustomListTypes
        {
            get
            {
                if (_customListTypes == null)
                {
                    _customListTypes = new CustomListTypeCollection();
                }
                return _customListTypes;
            }
        }

        /// <summary>
        /// Returns a CustomListCollection under a singular property name, while most properties
        /// here are plural.
        /// </summary>
        public CustomListCollection CustomList
        {
            get
            {
                if (_customList == null)
                {
                    _customList = new CustomListCollection();
                }
                return _customList;
            }
        }

        public InsuranceCompanyCollection InsuranceCompanies
        {
            get
            {
                if (_insuranceCompanies == null)
                {
                    _insuranceCompanies = new InsuranceCompanyCollection();
                }
                return _insuranceCompanies;
            }
        }

        public QuoteTemplateCollection QuoteTemplates
        {
            get
            {
                if (_quoteTemplates == null)
                {
                    _quoteTemplates = new QuoteTemplateCollection();
                }
                return _quoteTemplates;
            }
        }

        public WorkOrderTemplateCollection WorkOrderTemplates
        {
            get
            {
                if (_workOrderTemplates == null)
                {
                    _workOrderTemplates = new WorkOrderTemplateCollection();
                }
                return _workOrderTemplates;
            }
        }

        public SmsTemplateCollection SmsTemplates
        {
            get
            {
                if (_smsTemplates == null)
                {
                    _smsTemplates = new SmsTemplateCollection();
                }
                return _smsTemplates;
            }
        }

        public EmailTemplateCollection EmailTemplates
        {
            get
            {
                if (_emailTemplates == null)
                {
                    _emailTemplates = new EmailTemplateCollection();
                }
                return _emailTemplates;
            }
        }

        public VehicleMaintenanceDateCollection VehicleMaintenanceDates
        {
            get
            {
                if (_vehicleMaintenanceDates == null)
                {
                    _vehicleMaintenanceDates = new VehicleMaintenanceDateCollection();
                }
                return _vehicleMaintenanceDates;
            }
        }

        public ProductPriceBookCollection ProductPriceBooks
        {
            get
            {
                if (_productPriceBooks == null)
                {
                    _productPriceBooks = new ProductPriceBookCollection();
                }
                return _productPriceBooks;
            }
        }

        public ReportCollection Reports
        {
            get
            {
                if (_reports == null)
                {
                    _reports = new ReportCollection();
                }
                return _reports;
            }
        }

        /// <summary>
        /// Typed as ReportTemplateCollections, whose name ends in a plural unlike the other
        /// collection types.
        /// </summary>
        public ReportTemplateCollections ReportTemplates
        {
            get
            {
                if (_reportTemplates == null)
                {
                    _reportTemplates = new ReportTemplateCollections();
                }
                return _reportTemplates;
            }
        }

        public CommunicationLogCollection CommunicationLogs
        {
            get
            {
                if (_communicationLogs == null)
                {
                    _communicationLogs = new CommunicationLogCollection();
                }
                return _communicationLogs;
            }
        }

        public InvoiceTemplateCollection InvoiceTemplates
        {
            get
            {
                if (_invoiceTemplates == null)
                {
                    _invoiceTemplates = new InvoiceTemplateCollection();
                }
                return _invoiceTemplates;
            }
        }

        public PhotoCollection Photos
        {
            get
            {
                if (_photos == null)
                {
                    _photos = new PhotoCollection();
                }
                return _photos;
            }
        }

        public WorkOrderPurchaseOrderLinkCollection WorkOrderPurchaseOrderLinks
        {
            get
            {
                if (_workOrderPurchaseOrderLinks == null)
                {
                    _workOrderPurchaseOrderLinks = new WorkOrderPurchaseOrderLinkCollection();
                }
                return _workOrderPurchaseOrderLinks;
            }
        }

        public PartsTraderOrderCollection PartsTraderOrders
        {
            get
            {
                if (_partsTraderOrders == null)
                {
                    _partsTraderOrders = new PartsTraderOrderCollection();
                }
                return _partsTraderOrders;
            }
        }

        /// <summary>
        /// The last of the lazily created collections; like every other property here it returns
        /// the same instance on each read after the first.
        /// </summary>
        public PartsTraderOrderPartCollection PartsTraderOrderParts
        {
            get
            {
                if (_partsTraderOrderParts == null)
                {
                    _partsTraderOrderParts = new PartsTraderOrderPartCollection();
                }
                return _partsTraderOrderParts;
            }
        }
    }
}
