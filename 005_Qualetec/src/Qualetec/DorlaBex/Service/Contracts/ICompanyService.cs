/*
 * Merges the audit log, record lock, custom list and insurance company contracts with its own
 * operations into one WCF service contract. Each operation takes one request message and returns
 * one response. A service class implementing this interface must supply all of these operations,
 * inherited ones included, and clients reach every one of them through this contract.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    /// <summary>
    /// Through this inheritance, every operation of the four base contracts is also part of this
    /// contract.
    /// </summary>
    [ServiceContract]
    public interface ICompanyService : IAuditLogService, IRecordLockService, ICustomListService, IInsuranceCompanyService
    {
        /// <summary>
        /// WCF names each operation after its method unless OperationContract sets Name, so
        /// renaming a method here changes the operation name clients call.
        /// </summary>
        [OperationContract]
        CompanyInfoResponse GetCompanyInformation(CompanyInfoRequest request);

        [OperationContract]
        UpdateCompanyResponse UpdateCompany(UpdateCompanyRequest request);

        [OperationContract]
        FindAccountResponse FindAccount(FindAccountRequest request);

        [OperationContract]
        FindGstResponse FindGstCode(FindGstRequest request);

        [OperationContract]
        AddAccountResponse AddAccount(AddAccountRequest request);

        [OperationContract]
        UpdateAccountResponse UpdateAccount(UpdateAccountRequest request);

        [OperationContract]
        DeleteAccountResponse DeleteAccount(DeleteAccountRequest request);

        [OperationContract]
        AddGstResponse AddGst(AddGstRequest request);

        [OperationContract]
        UpdateGstResponse UpdateGst(UpdateGstRequest request);

        [OperationContract]
        DeleteGstResponse DeleteGst(DeleteGstRequest request);

        [OperationContract]
        ImportLicenseResponse ImportLicense(ImportLicenseRequest request);

        [OperationContract]
        FindLicenseResponse FindLicense(FindLicenseRequest request);

        [OperationContract]
        ValidateLicenseResponse ValidateLicense(ValidateLicenseRequest request);

        /// <summary>
        /// SendEmail and SendSMS are request-reply operations because OperationContract leaves
        /// IsOneWay false, so the caller waits for the response object.
        /// </summary>
        [OperationContract]
        SendEmailResponse SendEmail(SendEmailRequest request);

        [OperationContract]
        SendSMSResponse SendSMS(SendSMSRequest request);

        [OperationContract]
        GetSmsProviderResponse GetSmsProvider(GetSmsProviderRequest request);

        /// <summary>
        /// Exposed as FindEntitiesAsContact, although its message types are
        /// FindContactSummaryRequest and FindContactSummaryResponse.
        /// </summary>
        [OperationContract]
        FindContactSummaryResponse FindEntitiesAsContact(FindContactSummaryRequest request);

        /// <summary>
        /// SMS templates and email templates each have parallel find, add, update and delete
        /// operations, and each operation has its own request and response types.
        /// </summary>
        [OperationContract]
        FindSmsTemplateResponse FindSmsTemplate(FindSmsTemplateRequest request);

        [OperationContract]
        FindEmailTemplateResponse FindEmailTemplate(FindEmailTemplateRequest request);

        [OperationContract]
        AddSmsTemplateResponse AddSmsTemplate(AddSmsTemplateRequest request);

        [OperationContract]
        AddEmailTemplateResponse AddEmailTemplate(AddEmailTemplateRequest request);

        [OperationContract]
        UpdateSmsTemplateResponse UpdateSmsTemplate(UpdateSmsTemplateRequest request);

        [OperationContract]
        UpdateEmailTemplateResponse UpdateEmailTemplate(UpdateEmailTemplateRequest request);

        [OperationContract]
        DeleteSmsTemplateResponse DeleteSmsTemplate(DeleteSmsTemplateRequest request);

        [OperationContract]
        DeleteEmailTemplateResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request);

        [OperationContract]
        TranslateTemplateResponse TranslateTemplate(TranslateTemplateRequest request);

        [OperationContract]
        GetFieldLibraryResponse GetFieldLibrary(GetFieldLibraryRequest request);

        [OperationContract]
        GetApiAccountBalanceResponse GetApiAccountBalance(GetApiAccountBalanceRequest request);

        [OperationContract]
        FindCommunicationLogResponse FindCommunicationLog(FindCommunicationLogRequest request);

        [OperationContract]
        FindGstReturnResponse FindGstReturn(FindGstReturnRequest request);
    }
}
