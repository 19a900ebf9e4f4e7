/*
 * Exposes company settings, accounts, GST codes, licences, email and SMS messaging, audit logs,
 * record locks, custom lists and insurance companies as a per-call WCF service. Most operations
 * forward their request through BaseService.Execute to a business service on BusinessServices, so
 * they need an active session and report errors as Success = false. Login, Logout,
 * GetCompanyInformation and ImportLicense are the exceptions. They call the business layer
 * directly, so no session check runs before them, and any exception they throw leaves the method
 * instead of becoming a failed response.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall gives every call its own instance, and the class holds no fields, so no state is
    /// carried between operations.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class CompanyService : BaseService
        , ICompanyService
        , IAuditLogService
        , IRecordLockService
        , ICustomListService
        , IInsuranceCompanyService
    {
        /// <summary>
        /// Kept outside Execute because Execute rejects any request without an active session, and
        /// a caller that is logging in has none yet. SecurityService exposes the same Login and
        /// Logout with identical routing.
        /// </summary>
        public LoginResponse Login(LoginRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Login(request);
        }

        /// <summary>
        /// Also a direct call, so no session check runs before the business layer sees the logout
        /// request.
        /// </summary>
        public LogoutResponse Logout(LogoutRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Logout(request);
        }

        /// <summary>
        /// Direct call with no session check; the operation is named GetCompanyInformation, while
        /// the business method is GetCompany.
        /// </summary>
        public CompanyInfoResponse GetCompanyInformation(CompanyInfoRequest request)
        {
            return BusinessServices.CompanyBusinessService.GetCompany(request);
        }

        /// <summary>
        /// Bypasses Execute as well, so it runs without a session check, and an exception is not
        /// converted into a failed ImportLicenseResponse.
        /// </summary>
        public ImportLicenseResponse ImportLicense(ImportLicenseRequest request)
        {
            return BusinessServices.CompanyBusinessService.ImportLicense(request);
        }

        #region ICompanyService

        /// <summary>
        /// Every operation from here to the end of the class is session-checked through Execute.
        /// </summary>
        public UpdateCompanyResponse UpdateCompany(UpdateCompanyRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.UpdateCompany(r), request);
        }

        public FindAccountResponse FindAccount(FindAccountRequest request)
        {
            return Execute(r => BusinessServices.AccountBusinessService.FindAccount(r), request);
        }

        /// <summary>
        /// Exposed as FindGstCode but calls GstBusinessService.FindGst.
        /// </summary>
        public FindGstResponse FindGstCode(FindGstRequest request)
        {
            return Execute(r => BusinessServices.GstBusinessService.FindGst(r), request);
        }

        public AddAccountResponse AddAccount(AddAccountRequest request)
        {
            return Execute(r => BusinessServices.AccountBusinessService.AddAccount(r), request);
        }

        public UpdateAccountResponse UpdateAccount(UpdateAccountRequest request)
        {
            return Execute(r => BusinessServices.AccountBusinessService.UpdateAccount(r), request);
        }

        public DeleteAccountResponse DeleteAccount(DeleteAccountRequest request)
        {
            return Execute(r => BusinessServices.AccountBusinessService.DeleteAccount(r), request);
        }

        public AddGstResponse AddGst(AddGstRequest request)
        {
            return Execute(r => BusinessServices.GstBusinessService.AddGst(r), request);
        }

        public UpdateGstResponse UpdateGst(UpdateGstRequest request)
        {
            return Execute(r => BusinessServices.GstBusinessService.UpdateGst(r), request);
        }

        public DeleteGstResponse DeleteGst(DeleteGstRequest request)
        {
            return Execute(r => BusinessServices.GstBusinessService.DeleteGst(r), request);
        }

        /// <summary>
        /// FindLicense and ValidateLicense require an active session, unlike ImportLicense above.
        /// </summary>
        public FindLicenseResponse FindLicense(FindLicenseRequest request)
        {
            return Execute(r => BusinessServices.LicenseBusinessService.FindLicense(r), request);
        }

        public ValidateLicenseResponse ValidateLicense(ValidateLicenseRequest request)
        {
            return Execute(r => BusinessServices.LicenseBusinessService.ValidateLicense(r), request);
        }

        /// <summary>
        /// Sending happens inside CompanyBusinessService; an exception thrown while sending comes
        /// back as Success = false with its message.
        /// </summary>
        public SendEmailResponse SendEmail(SendEmailRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.SendEmail(r), request);
        }

        public SendSMSResponse SendSMS(SendSMSRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.SendSMS(r), request);
        }

        /// <summary>
        /// Provider lookup sits behind the session check like the send operations.
        /// </summary>
        public GetSmsProviderResponse GetSmsProvider(GetSmsProviderRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.GetSmsProvider(r), request);
        }

        /// <summary>
        /// Returns entities as contact summaries through CompanyBusinessService, not
        /// ContactBusinessService.
        /// </summary>
        public FindContactSummaryResponse FindEntitiesAsContact(FindContactSummaryRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.FindEntitiesAsContact(r), request);
        }

        /// <summary>
        /// SMS and email templates have parallel find, add, update and delete operations, all on
        /// CompanyBusinessService.
        /// </summary>
        public FindSmsTemplateResponse FindSmsTemplate(FindSmsTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.FindSmsTemplate(r), request);
        }

        public FindEmailTemplateResponse FindEmailTemplate(FindEmailTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.FindEmailTemplate(r), request);
        }

        public AddSmsTemplateResponse AddSmsTemplate(AddSmsTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.AddSmsTemplate(r), request);
        }

        public AddEmailTemplateResponse AddEmailTemplate(AddEmailTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.AddEmailTemplate(r), request);
        }

        public UpdateSmsTemplateResponse UpdateSmsTemplate(UpdateSmsTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.UpdateSmsTemplate(r), request);
        }

        public UpdateEmailTemplateResponse UpdateEmailTemplate(UpdateEmailTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.UpdateEmailTemplate(r), request);
        }

        public DeleteSmsTemplateResponse DeleteSmsTemplate(DeleteSmsTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.DeleteSmsTemplate(r), request);
        }

        public DeleteEmailTemplateResponse DeleteEmailTemplate(DeleteEmailTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.DeleteEmailTemplate(r), request);
        }

        /// <summary>
        /// Forwarded unchanged to CompanyBusinessService.TranslateTemplate; this layer adds nothing
        /// to the request.
        /// </summary>
        public TranslateTemplateResponse TranslateTemplate(TranslateTemplateRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.TranslateTemplate(r), request);
        }

        public GetFieldLibraryResponse GetFieldLibrary(GetFieldLibraryRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.GetFieldLibrary(r), request);
        }

        /// <summary>
        /// Balance lookup is session-checked like the messaging calls.
        /// </summary>
        public GetApiAccountBalanceResponse GetApiAccountBalance(GetApiAccountBalanceRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.GetApiAccountBalance(r), request);
        }

        /// <summary>
        /// The communication log is read through CompanyBusinessService.
        /// </summary>
        public FindCommunicationLogResponse FindCommunicationLog(FindCommunicationLogRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.FindCommunicationLog(r), request);
        }

        /// <summary>
        /// GST returns are answered by CompanyBusinessService, not GstBusinessService.
        /// </summary>
        public FindGstReturnResponse FindGstReturn(FindGstReturnRequest request)
        {
            return Execute(r => BusinessServices.CompanyBusinessService.FindGstReturn(r), request);
        }

        #endregion

        #region IAuditLogService

        /// <summary>
        /// Audit-log operations go to BusinessServices.AuditLogBusiness.
        /// </summary>
        public FindAuditLogSummaryResponse FindAuditLogSummary(FindAuditLogSummaryRequest request)
        {
            return Execute(r => BusinessServices.AuditLogBusiness.FindAuditLogSummary(r), request);
        }

        /// <summary>
        /// Audit also needs an active session, so for an expired session nothing is recorded
        /// through this operation, because the business call is never made.
        /// </summary>
        public AuditResponse Audit(AuditRequest request)
        {
            return Execute(r => BusinessServices.AuditLogBusiness.Audit(r), request);
        }

        #endregion

        #region IRecordLockService

        /// <summary>
        /// Record-lock operations go to BusinessServices.RecordLock.
        /// </summary>
        public FindRecordLockResponse FindRecordLock(FindRecordLockRequest request)
        {
            return Execute(r => BusinessServices.RecordLock.FindRecordLock(r), request);
        }

        /// <summary>
        /// Acquiring and releasing are separate calls, and this class keeps no record of held
        /// locks; who holds a lock is known only to the business layer.
        /// </summary>
        public RecordLockResponse AcquireLock(RecordLockRequest request)
        {
            return Execute(r => BusinessServices.RecordLock.AcquireLock(r), request);
        }

        public RecordReleaseLockResponse ReleaseLock(RecordReleaseLockRequest request)
        {
            return Execute(r => BusinessServices.RecordLock.ReleaseLock(r), request);
        }

        /// <summary>
        /// Because ReleaseAllLock also goes through Execute, a client whose session has already
        /// timed out gets SessionTimeout here, and its locks are not released by this call.
        /// </summary>
        public RecordReleaseAllLockResponse ReleaseAllLock(RecordReleaseAllLockRequest request)
        {
            return Execute(r => BusinessServices.RecordLock.ReleaseAllLock(r), request);
        }

        #endregion

        #region ICustomListService

        /// <summary>
        /// Custom-list operations go to BusinessServices.CustomList.
        /// </summary>
        public FindCustomListTypeResponse FindCustomListType(FindCustomListTypeRequest request)
        {
            return Execute(r => BusinessServices.CustomList.FindCustomListType(r), request);
        }

        public FindCustomListResponse FindCustomList(FindCustomListRequest request)
        {
            return Execute(r => BusinessServices.CustomList.FindCustomList(r), request);
        }

        public AddCustomListResponse AddCustomList(AddCustomListRequest request)
        {
            return Execute(r => BusinessServices.CustomList.AddCustomList(r), request);
        }

        public UpdateCustomListResponse UpdateCustomList(UpdateCustomListRequest request)
        {
            return Execute(r => BusinessServices.CustomList.UpdateCustomList(r), request);
        }

        public DeleteCustomListResponse DeleteCustomList(DeleteCustomListRequest request)
        {
            return Execute(r => BusinessServices.CustomList.DeleteCustomList(r), request);
        }

        #endregion

        #region IInsuranceCompanyService

        /// <summary>
        /// Insurance-company operations go to BusinessServices.InsuranceCompany.
        /// </summary>
        public FindInsuranceCompanyResponse FindInsuranceCompany(FindInsuranceCompanyRequest request)
        {
            return Execute(r => BusinessServices.InsuranceCompany.FindInsuranceCompany(r), request);
        }

        public FindInsuranceCompanySummaryResponse FindInsuranceCompanySummary(FindInsuranceCompanySummaryRequest request)
        {
            return Execute(r => BusinessServices.InsuranceCompany.FindInsuranceCompanySummary(r), request);
        }

        public AddInsuranceCompanyResponse AddInsuranceCompany(AddInsuranceCompanyRequest request)
        {
            return Execute(r => BusinessServices.InsuranceCompany.AddInsuranceCompany(r), request);
        }

        public UpdateInsuranceCompanyResponse UpdateInsuranceCompany(UpdateInsuranceCompanyRequest request)
        {
            return Execute(r => BusinessServices.InsuranceCompany.UpdateInsuranceCompany(r), request);
        }

        public DeleteInsuranceCompanyResponse DeleteInsuranceCompany(DeleteInsuranceCompanyRequest request)
        {
            return Execute(r => BusinessServices.InsuranceCompany.DeleteInsuranceCompany(r), request);
        }

        #endregion
    }
}
