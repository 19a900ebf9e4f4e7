using System.Collections.Generic;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Response
{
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

    [DataContract]
    public class LinkInvoiceToCustomerResponse : ResponseBase
    {
    }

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

    [DataContract]
    public class SessionActiveResponse : ResponseBase
    {
        [DataMember]
        public bool IsActive { set; get; }
    }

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

    [DataContract]
    public class UpdateInsuranceCompanyResponse : ResponseBase
    { }


    [DataContract]
    public class UpdateInvoiceResponse : ResponseBase
    {
    }

    [DataContract]
    public class UpdateInvoiceTempateResponse : ResponseBase
    {
    }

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

    [DataContract]
    public class UserHasPrivilegeResponse : ResponseBase
    {
        [DataMember]
        public bool HasPrivilege { get; set; }
    }


    [DataContract]
    public class ValidateLicenseResponse : ResponseBase
    {
        [DataMember]
        public TordeMex.LicenseValidationType ValidationType { set; get; }
    }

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
