/*
 * Declares the company business contract, the widest service interface here: company details and
 * license import, outbound email and SMS with provider and balance queries, SMS and email template
 * maintenance, template translation against a field library, and communication log and GST return
 * searches. Each operation takes one request and returns its own response type, so callers never
 * share a response class between operations. Adding an operation means adding both a new request
 * and a new response type.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface ICompanyBusiness
    {
        CompanyInfoResponse GetCompany(CompanyInfoRequest request);
        UpdateCompanyResponse UpdateCompany(UpdateCompanyRequest request);
        ImportLicenseResponse ImportLicense(ImportLicenseRequest request);
        SendEmailResponse SendEmail(SendEmailRequest request);
        SendSMSResponse SendSMS(SendSMSRequest request);
        GetSmsProviderResponse GetSmsProvider(GetSmsProviderRequest request);
        FindContactSummaryResponse FindEntitiesAsContact(FindContactSummaryRequest request);
        FindSmsTemplateResponse FindSmsTemplate(FindSmsTemplateRequest request);
        FindEmailTemplateResponse FindEmailTemplate(FindEmailTemplateRequest request);
        /// <summary>
        /// SMS and email templates have parallel add, update and delete operations, each with
        /// separate request and response types for the two channels.
        /// </summary>
        AddSmsTemplateResponse AddSmsTemplate(AddSmsTemplateRequest request);
        AddEmailTemplateResponse AddEmailTemplate(AddEmailTemplateRequest request);
        UpdateSmsTemplateResponse UpdateSmsTemplate(UpdateSmsTemplateRequest request);
        UpdateEmailTemplateResponse UpdateEmailTemplate(UpdateEmailTemplateRequest request);
        DeleteSmsTemplateResponse DeleteSmsTemplate(DeleteSmsTemplateRequest request);
        DeleteEmailTemplateResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request);
        /// <summary>
        /// Template translation and the field library are exposed side by side; the field library
        /// request is separate from the translate request.
        /// </summary>
        TranslateTemplateResponse TranslateTemplate(TranslateTemplateRequest request);
        GetFieldLibraryResponse GetFieldLibrary(GetFieldLibraryRequest request);
        /// <summary>
        /// Queries a balance for an external API account through the same request/response pattern.
        /// </summary>
        GetApiAccountBalanceResponse GetApiAccountBalance(GetApiAccountBalanceRequest request);
        FindCommunicationLogResponse FindCommunicationLog(FindCommunicationLogRequest request);
        FindGstReturnResponse FindGstReturn(FindGstReturnRequest request);
    }
}
