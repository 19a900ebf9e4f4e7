/*
 * Declares the reply messages the service returns, one class per operation, each built on
 * ResponseBase, which gives every reply a Message text, a Success flag and a SessionTimeout flag.
 * Classes with no members of their own report only through those three fields. Most Find replies
 * return arrays of full records or of separate summary types, and those implementing
 * IPagingResponse add a TotalRows count kept apart from the array. For the DataContract classes
 * only DataMember properties are written, and each contract name defaults to the class name, so
 * renaming a class or property changes what clients see on the wire.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Response
{
    /// <summary>
    /// Carries a WorkOrder even though the request only names a quote, so the caller receives a
    /// work order object in the same round trip without a separate find call.
    /// </summary>
    [DataContract]
    public class AcceptQuoteResponse : ResponseBase
    {
        [DataMember]
        public WorkOrder WorkOrder { set; get; }
    }

    /// <summary>
    /// Adding accounts returns no records; the caller learns the outcome from Success and Message
    /// only and must issue a find to read the stored accounts.
    /// </summary>
    [DataContract]
    public class AddAccountResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddBlobResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddCategoryResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns one Contact, matching the single Contact in AddContactRequest, whereas the customer,
    /// employee, supplier and vehicle add replies return arrays.
    /// </summary>
    [DataContract]
    public class AddContactResponse : ResponseBase
    {
        [DataMember]
        public Contact AddedContact { set; get; }
    }

    [DataContract]
    public class AddCustomListResponse : ResponseBase
    {
    }

    /// <summary>
    /// AddedCustomers is an array like AddCustomerRequest.Customers, so a batch add answers with a
    /// batch; nothing in these types ties the count or order of the two arrays together.
    /// </summary>
    [DataContract]
    public class AddCustomerResponse : ResponseBase
    {
        [DataMember]
        public Customer[] AddedCustomers { set; get; }
    }

    [DataContract]
    public class AddEmailTemplateResponse : ResponseBase
    {
    }

    /// <summary>
    /// Same batch pattern as AddCustomerResponse, returning an Employee array to pair with the
    /// Employees array of AddEmployeeRequest.
    /// </summary>
    [DataContract]
    public class AddEmployeeResponse : ResponseBase
    {
        [DataMember]
        public Employee[] AddedEmployees { set; get; }
    }

    [DataContract]
    public class AddGstResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns the same single InsuranceCompany type the request carried, while
    /// UpdateInsuranceCompanyResponse further down returns nothing.
    /// </summary>
    [DataContract]
    public class AddInsuranceCompanyResponse : ResponseBase
    {
        [DataMember]
        public InsuranceCompany InsuranceCompany { set; get; }
    }

    [DataContract]
    public class AddInvoiceResponse : ResponseBase
    {
    }

    /// <summary>
    /// Hands back one InvoiceTemplate, the same type AddInvoiceTemplateRequest sent, whereas
    /// AddInvoiceResponse just above carries no invoice.
    /// </summary>
    [DataContract]
    public class AddInvoiceTemplateResponse : ResponseBase
    {
        [DataMember]
        public InvoiceTemplate InvoiceTemplate { set; get; }
    }

    /// <summary>
    /// Returns a LineItem array, the same element type as AddLineItemRequest.LineItems, so the
    /// caller can read back the items as the service reports them after placement options such as
    /// InsertAt are applied.
    /// </summary>
    [DataContract]
    public class AddLineItemResponse : ResponseBase
    {
        [DataMember]
        public LineItem[] LineItems { set; get; }
    }

    [DataContract]
    public class AddLocationResponse : ResponseBase
    {
    }

    /// <summary>
    /// Uses the property name SavedPaymentTerm, the same name and type as
    /// UpdatePaymentTermResponse, so add and update replies for payment terms can be read by the
    /// same code.
    /// </summary>
    [DataContract]
    public class AddPaymentTermResponse : ResponseBase
    {
        [DataMember]
        public PaymentTerm SavedPaymentTerm { set; get; }
    }

    /// <summary>
    /// The three product add replies that follow carry no data of their own, so adding inventory,
    /// plain or kitset items reports only through ResponseBase.
    /// </summary>
    [DataContract]
    public class AddProductInventoryItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddProductItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddProductKitsetItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddPurchaseOrderResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddQuoteResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns the QuoteTemplate object, while AddQuoteResponse just above returns nothing, so only
    /// template adds hand a record back in this group.
    /// </summary>
    [DataContract]
    public class AddQuoteTemplateResponse : ResponseBase
    {
        [DataMember]
        public QuoteTemplate QuoteTemplate { set; get; }
    }

    [DataContract]
    public class AddReportTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddRoleResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddSmsTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddSupplierInvoiceResponse : ResponseBase
    {
    }

    /// <summary>
    /// Batch reply in the same pattern as AddedCustomers and AddedEmployees, returning a Supplier
    /// array.
    /// </summary>
    [DataContract]
    public class AddSupplierResponse : ResponseBase
    {
        [DataMember]
        public Supplier[] AddedSuppliers { set; get; }
    }

    [DataContract]
    public class AddUserResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddVehicleMakeResponse : ResponseBase
    {
    }

    [DataContract]
    public class AddVehicleModelResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns a Vehicle array; UpdateVehicleResponse below mirrors it with UpdatedVehicles.
    /// </summary>
    [DataContract]
    public class AddVehicleResponse : ResponseBase
    {
        [DataMember]
        public Vehicle[] AddedVehicles { set; get; }
    }

    [DataContract]
    public class AddWorkOrderResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns the WorkOrderTemplate object, whereas AddWorkOrderResponse just above returns
    /// nothing.
    /// </summary>
    [DataContract]
    public class AddWorkOrderTemplateResponse : ResponseBase
    {
        [DataMember]
        public WorkOrderTemplate WorkOrderTemplate { set; get; }
    }

    [DataContract]
    public class AdjustStockResponse : ResponseBase
    {
    }

    [DataContract]
    public class AssignCategoryToPriceBookResponse : ResponseBase
    {
    }

    [DataContract]
    public class AssignEmployeeResponse : ResponseBase
    {
    }

    [DataContract]
    public class AuditResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns a LineItem array like AddLineItemResponse and UpdateLineItemResponse, so a change of
    /// sequence answers with line items rather than only a status.
    /// </summary>
    [DataContract]
    public class ChangeSequenceResponse : ResponseBase
    {
        [DataMember]
        public LineItem[] LineItems { set; get; }
    }

    /// <summary>
    /// Same shape as GetCompanyResponse, both holding one Company in a property named CompanyInfo,
    /// but they are distinct contract types and one cannot be sent where the other is expected.
    /// </summary>
    [DataContract]
    public class CompanyInfoResponse : ResponseBase
    {
        [DataMember]
        public Company CompanyInfo { set; get; }
    }

    [DataContract]
    public class ConfirmPartsTraderJobResponse : ResponseBase
    {
    }

    [DataContract]
    public class ConvertProductResponse : ResponseBase
    {
    }

    /// <summary>
    /// Conversion replies return the full object of the target type: a SupplierInvoice here and an
    /// Invoice in ConvertWorkOrderToInvoiceResponse.
    /// </summary>
    [DataContract]
    public class ConvertPurchaseOrderToSupplierInvoiceResponse : ResponseBase
    {
        [DataMember]
        public SupplierInvoice SupplierInvoice { set; get; }
    }

    [DataContract]
    public class ConvertWorkOrderToInvoiceResponse : ResponseBase
    {
        [DataMember]
        public Invoice Invoice { set; get; }
    }

    /// <summary>
    /// Returns only a Guid, not the record, so a caller needing more must fetch it; an unset id
    /// serializes as Guid.Empty.
    /// </summary>
    [DataContract]
    public class CreateCreditNoteResponse : ResponseBase
    {
        [DataMember]
        public Guid CreditNoteId { set; get; }
    }

    /// <summary>
    /// CreateInvoiceFromTemplate, CreateQuoteFromTemplate and CreateWorkOrderFromTemplate replies
    /// follow the same id-only pattern, each with a single Guid.
    /// </summary>
    [DataContract]
    public class CreateInvoiceFromTemplateResponse : ResponseBase
    {
        [DataMember]
        public Guid InvoiceId { set; get; }
    }

    [DataContract]
    public class CreatePartsTraderJobResponse : ResponseBase
    {
    }

    [DataContract]
    public class CreateQuoteFromTemplateResponse : ResponseBase
    {
        [DataMember]
        public Guid QuoteId { set; get; }
    }

    [DataContract]
    public class CreateWorkOrderFromTemplateResponse : ResponseBase
    {
        [DataMember]
        public Guid WorkOrderId { set; get; }
    }

    /// <summary>
    /// Each Delete reply from here through DeleteWorkOrderTemplateResponse carries no data, so a
    /// delete reports only through Success and Message.
    /// </summary>
    [DataContract]
    public class DeleteAccountResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteBlobResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteCategoryResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteContactResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteCustomListResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteCustomerResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteEmailTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteEmployeeResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteGstResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteInsuranceCompanyResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteInvoiceResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteInvoiceTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteLineItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteLocationResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteNoteResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeletePaymentTermResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeletePhotoResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteProductItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteProductKitsetItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteProductPriceBookResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeletePurchaseOrderResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteQuoteResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteQuoteTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteReportTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteRoleResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteSmsTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteSupplierResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteUserResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteVehicleResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteWorkOrderResponse : ResponseBase
    {
    }

    [DataContract]
    public class DeleteWorkOrderTemplateResponse : ResponseBase
    {
    }

    /// <summary>
    /// Duplicate replies return a full object, Invoice, Quote or WorkOrder, unlike the
    /// Create-from-template replies above, which return only an id.
    /// </summary>
    [DataContract]
    public class DuplicateInvoiceResponse : ResponseBase
    {
        [DataMember]
        public Invoice Invoice { set; get; }
    }

    [DataContract]
    public class DuplicateQuoteResponse : ResponseBase
    {
        [DataMember]
        public Quote Quote { set; get; }
    }

    [DataContract]
    public class DuplicateWorkOrderResponse : ResponseBase
    {
        [DataMember]
        public WorkOrder WorkOrder { set; get; }
    }

    [DataContract]
    public class FindAccountResponse : ResponseBase
    {
        [DataMember]
        public Account[] Accounts { set; get; }
    }

    /// <summary>
    /// AuditLogs holds the returned rows and TotalRows is a separate integer, so its value is
    /// whatever the service sets and need not equal AuditLogs.Length; a reply could hold 20 rows
    /// with TotalRows of 135. Every class here that implements IPagingResponse follows this layout.
    /// </summary>
    [DataContract]
    public class FindAuditLogSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public AuditLogSummary[] AuditLogs { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindBlobResponse : ResponseBase
    {
        [DataMember]
        public Blob[] Blobs { set; get; }
    }

    /// <summary>
    /// Bookings uses the BookingDairySummary type as spelled; the only input to this query in
    /// FindBookingRequest is the integer ViewOption.
    /// </summary>
    [DataContract]
    public class FindBookingResponse : ResponseBase
    {
        [DataMember]
        public BookingDairySummary[] Bookings { set; get; }
    }

    [DataContract]
    public class FindCategoryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public ItemCategory[] Categories { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindCommunicationLogResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public CommunicationLog[] CommunicationLogs { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindContactResponse : ResponseBase
    {
        [DataMember]
        public Contact[] Contacts { set; get; }
    }

    [DataContract]
    public class FindContactSummaryResponse : ResponseBase
    {
        [DataMember]
        public ContactSummary[] Contacts { set; get; }
    }

    /// <summary>
    /// The property named CustomList holds an array despite its singular name, and clients bind to
    /// that name as written.
    /// </summary>
    [DataContract]
    public class FindCustomListResponse : ResponseBase
    {
        [DataMember]
        public CustomList[] CustomList { set; get; }
    }

    [DataContract]
    public class FindCustomListTypeResponse : ResponseBase
    {
        [DataMember]
        public CustomListType[] CustomListTypes { set; get; }
    }

    /// <summary>
    /// Full Customer records and the separate CustomerSummary type are returned by two different
    /// replies, both paged with TotalRows.
    /// </summary>
    [DataContract]
    public class FindCustomerResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public Customer[] Customers { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindCustomerSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public CustomerSummary[] Customers { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindDocumentSummaryResponse : ResponseBase
    {
        [DataMember]
        public DocumentSummary[] Documents { set; get; }
    }

    [DataContract]
    public class FindEmailTemplateResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public EmailTemplate[] EmailTemplates { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindEmployeeJobResponse : ResponseBase
    {
        [DataMember]
        public EmployeeJob[] EmployeeJobs { set; get; }
    }

    [DataContract]
    public class FindEmployeeResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public Employee[] Employees { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindEntitySummaryNameResponse : ResponseBase
    {
        [DataMember]
        public EntitySummaryName[] EntityNames { set; get; }
    }

    /// <summary>
    /// Returns one FinanceSummary, while FindOutStandingTransactionResponse further down returns an
    /// array of the same type under OutstandingTransactions.
    /// </summary>
    [DataContract]
    public class FindFinanceSummaryResponse : ResponseBase
    {
        [DataMember]
        public FinanceSummary FinanceSummary { set; get; }
    }

    [DataContract]
    public class FindGstResponse : ResponseBase
    {
        [DataMember]
        public GstCode[] Gsts { set; get; }
    }

    /// <summary>
    /// Returns a single GstReturn built for the period, method and adjustments of
    /// FindGstReturnRequest, not an array.
    /// </summary>
    [DataContract]
    public class FindGstReturnResponse : ResponseBase
    {
        [DataMember]
        public GstReturn GstReturn { set; get; }
    }

    [DataContract]
    public class FindInsuranceCompanyResponse : ResponseBase
    {
        [DataMember]
        public InsuranceCompany[] InsuranceCompanies { set; get; }
    }

    [DataContract]
    public class FindInsuranceCompanySummaryResponse : ResponseBase
    {
        [DataMember]
        public InsuranceCompanySummary[] InsuranceCompanies { set; get; }
    }

    /// <summary>
    /// FindInvoiceDueResponse and FindInvoicePaymentResponse both return InvoiceDueSummary arrays
    /// but under different property names, InvoicesDue and Invoices, so they are not
    /// interchangeable on the wire.
    /// </summary>
    [DataContract]
    public class FindInvoiceDueResponse : ResponseBase
    {
        [DataMember]
        public InvoiceDueSummary[] InvoicesDue { set; get; }
    }

    [DataContract]
    public class FindInvoicePaymentResponse : ResponseBase
    {
        [DataMember]
        public InvoiceDueSummary[] Invoices { set; get; }
    }

    [DataContract]
    public class FindInvoiceResponse : ResponseBase
    {
        [DataMember]
        public Invoice[] Invoices { set; get; }
    }

    [DataContract]
    public class FindInvoiceSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public InvoiceSummary[] Invoices { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindInvoiceTemplateResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public InvoiceTemplate[] InvoiceTemplates { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindLicenseResponse : ResponseBase
    {
        [DataMember]
        public License[] Licenses { set; get; }
    }

    [DataContract]
    public class FindLineItemResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public LineItem[] LineItems { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindLocationResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public Location[] Locations { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindNoteResponse : ResponseBase
    {
        [DataMember]
        public Note[] Notes { set; get; }
    }

    [DataContract]
    public class FindNoteSummaryResponse : ResponseBase
    {
        [DataMember]
        public NoteSummary[] Notes { set; get; }
    }

    [DataContract]
    public class FindNumberSettingResponse : ResponseBase
    {
        [DataMember]
        public NumberSetting[] NumberSettings { set; get; }
    }

    [DataContract]
    public class FindOutStandingTransactionResponse : ResponseBase
    {
        [DataMember]
        public FinanceSummary[] OutstandingTransactions { set; get; }
    }

    /// <summary>
    /// Carries no data of its own even though it answers a find; FindPartsTraderOrderResponse below
    /// is the one that returns records.
    /// </summary>
    [DataContract]
    public class FindPartsTraderJobResponse : ResponseBase
    {
    }

    [DataContract]
    public class FindPartsTraderOrderResponse : ResponseBase
    {
        [DataMember]
        public PartsTraderOrder[] Orders { set; get; }
    }

    [DataContract]
    public class FindPaymentResponse : ResponseBase
    {
        [DataMember]
        public Payment[] Payments { set; get; }
    }

    [DataContract]
    public class FindPaymentSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public PaymentSummary[] Payments { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindPaymentTermResponse : ResponseBase
    {
        [DataMember]
        public PaymentTerm[] PaymentTerms { set; get; }
    }

    [DataContract]
    public class FindPhotoResponse : ResponseBase
    {
        [DataMember]
        public Document[] Photos { set; get; }
    }

    [DataContract]
    public class FindPreferenceResponse : ResponseBase
    {
        [DataMember]
        public Preference[] Preferences { set; get; }
    }

    [DataContract]
    public class FindPreferenceValueResponse : ResponseBase
    {
        [DataMember]
        public PreferenceValue[] PreferenceValues { set; get; }
    }

    [DataContract]
    public class FindPrivilegeResponse : ResponseBase
    {
        [DataMember]
        public Privilege[] Privileges { set; get; }
    }

    [DataContract]
    public class FindProductInventoryResponse : ResponseBase
    {
        [DataMember]
        public ProductInventoryItem[] Products { set; get; }
    }

    [DataContract]
    public class FindProductItemResponse : ResponseBase
    {
        [DataMember]
        public ProductItem[] Products { set; get; }
    }

    [DataContract]
    public class FindProductKitItemResponse : ResponseBase
    {
        [DataMember]
        public ProductKitItem[] KitItems { set; get; }
    }

    [DataContract]
    public class FindProductPriceBookResponse : ResponseBase
    {
        [DataMember]
        public ProductPriceBook[] Products { set; get; }
    }

    [DataContract]
    public class FindProductPriceBookSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public ProductPriceBookSummary[] Products { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindProductSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public ProductItemSummary[] Products { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    /// <summary>
    /// The element type is an interface, so DataContractSerializer can only handle concrete
    /// IProductSupplier types it has been given as known types; FindProductSupplierSummaryResponse
    /// below uses a concrete summary class instead.
    /// </summary>
    [DataContract]
    public class FindProductSupplierResponse : ResponseBase
    {
        [DataMember]
        public Model.IProductSupplier[] ProductSuppliers { set; get; }
    }

    [DataContract]
    public class FindProductSupplierSummaryResponse : ResponseBase
    {
        [DataMember]
        public ProductSupplierSummary[] ProductSuppliers { set; get; }
    }

    [DataContract]
    public class FindPurchaseOrderResponse : ResponseBase
    {
        [DataMember]
        public PurchaseOrder[] PurchaseOrders { set; get; }
    }

    [DataContract]
    public class FindPurchaseOrderSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public PurchaseOrderSummary[] PurchaseOrders { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindQuoteResponse : ResponseBase
    {
        [DataMember]
        public Quote[] Quotes { set; get; }
    }

    [DataContract]
    public class FindQuoteSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public QuoteSummary[] Quotes { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindQuoteTemplateResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public QuoteTemplate[] QuoteTemplates { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindReceivedInvoicePaymentResponse : ResponseBase
    {
        [DataMember]
        public InvoicePayment[] InvoicePayments { set; get; }
    }

    /// <summary>
    /// Returns one Lock object, whereas RecordLockResponse further down reports a lock attempt
    /// through separate LockApplied, LockedBy and LockedAt fields.
    /// </summary>
    [DataContract]
    public class FindRecordLockResponse : ResponseBase
    {
        [DataMember]
        public Lock RecordLock { set; get; }
    }

    [DataContract]
    public class FindReportResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public Report[] Reports { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindReportTemplateResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public ReportTemplate[] ReportTemplates { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindReportTemplateSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public ReportTemplateSummary[] ReportTemplates { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    /// <summary>
    /// The class name is used as spelled, and since the contract name defaults to it, clients see
    /// the same spelling.
    /// </summary>
    [DataContract]
    public class FindSecurityGroupPrivilegeRespone : ResponseBase
    {
        [DataMember]
        public SecurityGroupPrevilege[] SecurityGroupPrevileges { set; get; }
    }

    /// <summary>
    /// The property is named Roles but holds SecurityGroup objects, and FindUserRoleResponse
    /// likewise holds UserSecurityGroup under UserRoles, so role and security group name the same
    /// records here.
    /// </summary>
    [DataContract]
    public class FindSecurityGroupResponse : ResponseBase
    {
        [DataMember]
        public SecurityGroup[] Roles { set; get; }
    }

    [DataContract]
    public class FindSmsTemplateResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public SmsTemplate[] SmsTemplates { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    /// <summary>
    /// FindSupplierInvoiceDueResponse and FindSupplierInvoicePaymentResponse have the same property
    /// name and element type, SupplierInvoicesDue of SupplierInvoiceDueSummary, yet remain separate
    /// contracts.
    /// </summary>
    [DataContract]
    public class FindSupplierInvoiceDueResponse : ResponseBase
    {
        [DataMember]
        public SupplierInvoiceDueSummary[] SupplierInvoicesDue { set; get; }
    }

    [DataContract]
    public class FindSupplierInvoicePaymentResponse : ResponseBase
    {
        [DataMember]
        public SupplierInvoiceDueSummary[] SupplierInvoicesDue { set; get; }
    }

    [DataContract]
    public class FindSupplierInvoiceResponse : ResponseBase
    {
        [DataMember]
        public SupplierInvoice[] SupplierInvoices { set; get; }
    }

    [DataContract]
    public class FindSupplierInvoiceSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public SupplierInvoiceSummary[] SupplierInvoices { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindSupplierResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public Supplier[] Suppliers { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindSupplierSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public SupplierSummary[] Suppliers { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }

    [DataContract]
    public class FindUserCredentialResponse : ResponseBase
    {
        [DataMember]
        public UserCredential[] Users { set; get; }
    }

    /// <summary>
    /// Returns privileges as bare integers, whereas FindPrivilegeResponse returns Privilege
    /// objects; the integer codes are not defined in this file.
    /// </summary>
    [DataContract]
    public class FindUserPrivilegeResponse : ResponseBase
    {
        [DataMember]
        public int[] Privileges { set; get; }
    }

    [DataContract]
    public class FindUserRoleResponse : ResponseBase
    {
        [DataMember]
        public UserSecurityGroup[] UserRoles { set; get; }
    }

    [DataContract]
    public class FindVehicleDueForServiceResponse : ResponseBase
    {
        [DataMember]
        public VehicleDueSummary[] Vehicles { set; get; }
    }

    [DataContract]
    public class FindVehicleMakeResponse : ResponseBase
    {
        [DataMember]
        public VehicleMake[] VehicleMakes { set; get; }
    }

    [DataContract]
    public class FindVehicleModelResponse : ResponseBase
    {
        [DataMember]
        public VehicleModel[] VehicleModels { set; get; }
    }

    [DataContract]
    public class FindVehicleNameSummaryResponse : ResponseBase
    {
        [DataMember]
        public VehicleNameSummary[] VehicleNames { set; get; }
    }

    [DataContract]
    public class FindVehicleResponse : ResponseBase
    {
        [DataMember]
        public Vehicle[] Vehicles { set; get; }
    }

    [DataContract]
    public class FindVehicleSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public VehicleSummary[] Vehicles { set; get; }
        [DataMember]
        public int TotalRows { set; get; }
    }
    
    [DataContract]
    public class FindWorkOrderResponse : ResponseBase
    {
        [DataMember]
        public WorkOrder[] WorkOrders { set; get; }
    }

    /// <summary>
    /// The property shares its name with its element type WorkOrderStatus, which C# allows; inside
    /// this class the name refers to the property unless qualified.
    /// </summary>
    [DataContract]
    public class FindWorkOrderStatusResponse : ResponseBase
    {
        [DataMember]
        public WorkOrderStatus[] WorkOrderStatus { set; get; }
    }

    [DataContract]
    public class FindWorkOrderSummaryResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public WorkOrderSummary[] WorkOrders { set; get; }
        [DataMember]
        public int TotalRows {set;get;}
    }

    [DataContract]
    public class FindWorkOrderTemplateResponse : ResponseBase, IPagingResponse
    {
        [DataMember]
        public WorkOrderTemplate[] WorkOrderTemplates { get; set; }
        [DataMember]
        public int TotalRows { get; set; }
    }

    [DataContract]
    public class GetActiveSessionsResponse : ResponseBase
    {
        [DataMember]
        public ApplicationSession[] Sessions { set; get; }
    }

    /// <summary>
    /// Balance here is a long, while GetSmsProviderResponse.Balance is a decimal, so the two
    /// balances cannot be read through one common type.
    /// </summary>
    [DataContract]
    public class GetApiAccountBalanceResponse : ResponseBase
    {
        [DataMember]
        public long Balance { set; get; }
    }

    [DataContract]
    public class GetCompanyResponse : ResponseBase
    {
        [DataMember]
        public Company CompanyInfo { set; get; }
    }

    /// <summary>
    /// Returns an array of Translators.Library, a type from another namespace, under the name
    /// Libraries.
    /// </summary>
    [DataContract]
    public class GetFieldLibraryResponse : ResponseBase
    {
        [DataMember]
        public Translators.Library[] Libraries { get; set; }
    }


    [DataContract]
    public class GetNZTAVehicleResponse : ResponseBase
    {
        [DataMember]
        public Vehicle Vehicle { set; get; }
    }

    /// <summary>
    /// MaxMessageLength and MaxDestination are plain ints, so an unset value serializes as 0, the
    /// same as an explicit zero.
    /// </summary>
    [DataContract]
    public class GetSmsProviderResponse : ResponseBase
    {
        [DataMember]
        public string ProviderName { set; get; }

        [DataMember]
        public decimal Balance { get; set; }

        [DataMember]
        public int MaxMessageLength { set; get; }

        [DataMember]
        public int MaxDestination { set; get; }
    }

    [DataContract]
    public class ImportCustomerResponse : ResponseBase
    {
    }

    [DataContract]
    public class ImportInvoiceResponse : ResponseBase
    {
    }
    [DataContract]
    public class ImportLicenseResponse : ResponseBase
    {
    }
    [DataContract]
    public class ImportProductPriceBookResponse : ResponseBase
    {
    }

    [DataContract]
    public class IssuePaymentResponse : ResponseBase
    {
    }

    /// <summary>
    /// Messages is an array kept apart from the single inherited Message, so an import can report
    /// several lines of text while Message still holds the overall text.
    /// </summary>
    [DataContract]
    public class ImportVehicleResponse : ResponseBase
    {
        [DataMember]
        public string[] Messages { set; get; }
    }

    [DataContract]
    public class LinkInvoiceToCustomerResponse : ResponseBase
    {
    }

    /// <summary>
    /// ValidationResult has the same TordeMex.LicenseValidationType as
    /// ValidateLicenseResponse.ValidationType, so a login and a license check report in the same
    /// terms alongside the SessionId and User.
    /// </summary>
    [DataContract]
    public class LoginResponse : ResponseBase
    {
        [DataMember]
        public System.Guid SessionId { set; get; }

        [DataMember]
        public UserCredential User { get; set; }

        [DataMember]
        public TordeMex.LicenseValidationType ValidationResult { set; get; }
    }

    [DataContract]
    public class LogoutResponse : ResponseBase
    {
    }

    [DataContract]
    public class MergeCustomerResponse : ResponseBase
    {
    }

    [DataContract]
    public class PaySupplierInvoiceResponse : ResponseBase
    {
    }

    /// <summary>
    /// UpdatedPreferences is declared as IList of Preference rather than as an array, unlike the
    /// other collection members in this file.
    /// </summary>
    [DataContract]
    public class PreferenceResponse : ResponseBase
    {
        [DataMember]
        public IList<Preference> UpdatedPreferences { get; set; }
    }

    [DataContract]
    public class ReceiveItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class ReceivePaymentResponse : ResponseBase
    {
    }

    /// <summary>
    /// LockedAt is a non-nullable DateTime, so it is always written; when not set it carries
    /// DateTime.MinValue, which is also what a caller sees if LockApplied is false and no time was
    /// filled in.
    /// </summary>
    [DataContract]
    public class RecordLockResponse : ResponseBase
    {
        [DataMember]
        public bool LockApplied { set; get; }

        [DataMember]
        public string LockedBy { set; get; }

        [DataMember]
        public System.DateTime LockedAt { set; get; }
    }

    [DataContract]
    public class RecordReleaseAllLockResponse : ResponseBase
    {
    }

    [DataContract]
    public class RecordReleaseLockResponse : ResponseBase
    {
    }

    [DataContract]
    public class RejectQuoteResponse : ResponseBase
    {
        [DataMember]
        public Quote Quote { set; get; }
    }

    [DataContract]
    public class SaveAsQualetecPurchaseOrderResponse : ResponseBase
    {
    }

    [DataContract]
    public class SavePhotoResponse : ResponseBase
    {
    }

    /// <summary>
    /// A fresh instance has Message null, Success false and SessionTimeout false, so a reply
    /// returned before any field is set reads as a failure with no text. SessionTimeout is a
    /// separate flag, letting a caller tell an expired session from other failures where Success is
    /// false.
    /// </summary>
    [DataContract]
    public class ResponseBase
    {
        [DataMember]
        public string Message { set; get; }

        [DataMember]
        public bool Success { set; get; }

        [DataMember]
        public bool SessionTimeout { set; get; }
    }

    [DataContract]
    public class SendEmailResponse : ResponseBase
    {
    }

    [DataContract]
    public class SendSMSResponse : ResponseBase
    {
    }

    /// <summary>
    /// IsActive is separate from the inherited Success flag, so a call can succeed while reporting
    /// that the session is not active.
    /// </summary>
    [DataContract]
    public class SessionActiveResponse : ResponseBase
    {
        [DataMember]
        public bool IsActive { set; get; }
    }

    /// <summary>
    /// Returns a ReportTemplate array rather than one template, so setting a default hands back
    /// several templates, not just the one made default.
    /// </summary>
    [DataContract]
    public class SetAsDefaultReportTemplateResponse : ResponseBase
    {
        [DataMember]
        public ReportTemplate[] ReportTemplates { get; set; }
    }

   

    [DataContract]
    public class SynchronizePartsTraderDataResponse : ResponseBase
    {
    }



    /// <summary>
    /// Result is a single string; failure is signalled through ResponseBase, not by Result being
    /// null.
    /// </summary>
    [DataContract]
    public class TranslateTemplateResponse : ResponseBase
    {
        [DataMember]
        public string Result { set; get; }
    }

    [DataContract]
    public class UnAssignEmployeeResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateAccountResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateBlobResponse : ResponseBase
    {
    }

    [DataContract]
    public class SetAsDefaultContactResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateCategoryResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateCompanyResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateContactResponse : ResponseBase
    {
    }

    /// <summary>
    /// UpdatedCustomers mirrors AddedCustomers, so add and update replies for customers both return
    /// a Customer array.
    /// </summary>
    [DataContract]
    public class UpdateCustomerResponse : ResponseBase
    {
        [DataMember]
        public Customer[] UpdatedCustomers { set; get; }
    }

    [DataContract]
    public class UpdateCustomListResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateEmailTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateEmployeeResponse : ResponseBase
    {
        [DataMember]
        public Employee[] UpdatedEmployees { set; get; }
    }

    [DataContract]
    public class UpdateEntityContactResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateGstResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns nothing, unlike AddInsuranceCompanyResponse, which hands back the InsuranceCompany
    /// object.
    /// </summary>
    [DataContract]
    public class UpdateInsuranceCompanyResponse : ResponseBase
    { }


    [DataContract]
    public class UpdateInvoiceResponse : ResponseBase
    {
    }

    /// <summary>
    /// The class name is used as spelled, and the contract name clients see follows it.
    /// </summary>
    [DataContract]
    public class UpdateInvoiceTempateResponse : ResponseBase
    {
    }

    /// <summary>
    /// Returns a LineItem array, so updating line items hands them back in the same form as adding
    /// them or changing their sequence.
    /// </summary>
    [DataContract]
    public class UpdateLineItemResponse : ResponseBase
    {
        [DataMember]
        public LineItem[] LineItems { get; set; }
    }

    [DataContract]
    public class SaveNoteResponse : ResponseBase
    { }

    [DataContract]
    public class UpdateLocationResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateNummberSettingResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdatePaymentResponse : ResponseBase
    {
    }

    /// <summary>
    /// Same SavedPaymentTerm member as AddPaymentTermResponse, letting callers read add and update
    /// results the same way.
    /// </summary>
    [DataContract]
    public class UpdatePaymentTermResponse : ResponseBase
    {
        [DataMember]
        public PaymentTerm SavedPaymentTerm { get; set; }
    }

    [DataContract]
    public class UpdatePreferenceValueResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateProductInventoryResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateProductItemResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateProductKitsetItemRespone : ResponseBase
    {
    }

    [DataContract]
    public class UpdatePurchaseOrderResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateQuoteResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateQuoteTempateResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateReportTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateRoleResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateSecurityGroupPrivilegeResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateSmsTemplateResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateSupplierInvoiceResponse : ResponseBase
    {
    }

    /// <summary>
    /// UpdatedSuppliers mirrors AddedSuppliers in AddSupplierResponse, returning a Supplier array.
    /// </summary>
    [DataContract]
    public class UpdateSupplierResponse : ResponseBase
    {
        [DataMember]
        public Supplier[] UpdatedSuppliers { set; get; }
    }

    [DataContract]
    public class UpdateUserResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateUserRoleResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateVehicleMaintenanceResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateVehicleModelResponse : ResponseBase
    { }


    [DataContract]
    public class UpdateVehicleMakeResponse : ResponseBase
    { }

    /// <summary>
    /// UpdatedVehicles mirrors AddedVehicles in AddVehicleResponse.
    /// </summary>
    [DataContract]
    public class UpdateVehicleResponse : ResponseBase
    {
        [DataMember]
        public Vehicle[] UpdatedVehicles { set; get; }
    }

    [DataContract]
    public class UpdateWorkOrderResponse : ResponseBase
    {
    }

    [System.Serializable]
    public class UpdateWorkOrderTempateResponse : ResponseBase
    {
    }

    /// <summary>
    /// HasPrivilege is separate from Success, so a successful call can still report that the user
    /// lacks the privilege.
    /// </summary>
    [DataContract]
    public class UserHasPrivilegeResponse : ResponseBase
    {
        [DataMember]
        public bool HasPrivilege { get; set; }
    }


    /// <summary>
    /// Uses the same TordeMex.LicenseValidationType as LoginResponse.ValidationResult.
    /// </summary>
    [DataContract]
    public class ValidateLicenseResponse : ResponseBase
    {
        [DataMember]
        public TordeMex.LicenseValidationType ValidationType { set; get; }
    }

    /// <summary>
    /// Voiding an invoice returns the Invoice object, and VoidPaymentResponse returns the Payment,
    /// while the purchase order and supplier invoice void replies below return nothing.
    /// </summary>
    [DataContract]
    public class VoidInvoiceResponse : ResponseBase
    {
        [DataMember]
        public Invoice Invoice { set; get; }
    }

    [DataContract]
    public class VoidPaymentResponse : ResponseBase
    {
        [DataMember]
        public Payment Payment { get; set; }
    }

    [DataContract]
    public class VoidPurchaseOrderResponse : ResponseBase
    {
    }

    [DataContract]
    public class VoidSupplierInvoiceResponse : ResponseBase
    {
    }

}
