/*
 * Sends every company, audit log, record lock, custom list and insurance company operation to a
 * remote service. Each method hands two things to the inherited Execute method: a lambda that
 * calls the operation of the same name on an ICompanyServiceChannel, and the original request. The
 * constructor passes the connection details to ServiceProxyBase and then sets ReuseChannel.
 * GetWebServiceConfig supplies the configured URI through an overridden protected hook. The only
 * session state touched here is the inherited SessionId, and the write-only UserSessionId property
 * replaces it.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// A single instance can be handed out wherever any of these five service interfaces or
    /// ISession is expected. Every operation runs on the one generic channel type
    /// ICompanyServiceChannel, so that contract must declare each operation called below or the
    /// class will not compile.
    /// </summary>
    public class CompanyServiceProxy : ServiceProxyBase<ICompanyServiceChannel>, ICompanyService, IAuditLogService, IRecordLockService, ICustomListService, IInsuranceCompanyService, ISession
    {
        #region Constructor

        /// <summary>
        /// All four arguments go unchanged to the base constructor, which decides how machineName,
        /// port and protocolType are used. The session id given here can be replaced later through
        /// UserSessionId.
        /// </summary>
        public CompanyServiceProxy(System.Guid userSessionId, string machineName, int port, int protocolType)
            : base(userSessionId, machineName, port, protocolType)
        {
            // The base constructor runs before this assignment, so anything it does sees whatever
            // value ReuseChannel had before. All operations share Execute, so this flag applies to
            // every call made through this class.
            ReuseChannel = true;
        }

        #endregion

        #region GetWebServiceConfig

        /// <summary>
        /// This is the only configuration override in the class. The audit log, record lock, custom
        /// list and insurance company operations therefore use the same setting as the company
        /// operations.
        /// </summary>
        protected override string GetWebServiceConfig()
        {
            // The value comes from a static member, so it is the same for every instance and does
            // not depend on the constructor arguments.
            return WebServiceConfiguration.Company_WebService_Uri;
        }

        #endregion

        #region ICompanyService Members

        /// <summary>
        /// Every operation below follows this form. Adding a new operation needs a matching method
        /// on ICompanyServiceChannel and a one-line wrapper like this one.
        /// </summary>
        public CompanyInfoResponse GetCompanyInformation(CompanyInfoRequest request)
        {
            // The lambda receives the channel as c. The request is captured by the closure and is
            // also passed as Execute's second argument, so Execute has the request without having
            // to run the lambda.
            return Execute((c) => { return c.GetCompanyInformation(request); }, request);
        }

        public UpdateCompanyResponse UpdateCompany(UpdateCompanyRequest request)
        {
            return Execute((c) => { return c.UpdateCompany(request); }, request);
        }

        public FindAccountResponse FindAccount(FindAccountRequest request)
        {
            return Execute((c) => { return c.FindAccount(request); }, request);
        }

        public FindGstResponse FindGstCode(FindGstRequest request)
        {
            return Execute((c) => { return c.FindGstCode(request); }, request);
        }

        public AddAccountResponse AddAccount(AddAccountRequest request)
        {
            return Execute((c) => { return c.AddAccount(request); }, request);
        }

        public UpdateAccountResponse UpdateAccount(UpdateAccountRequest request)
        {
            return Execute((c) => { return c.UpdateAccount(request); }, request);
        }

        public DeleteAccountResponse DeleteAccount(DeleteAccountRequest request)
        {
            return Execute((c) => { return c.DeleteAccount(request); }, request);
        }

        public AddGstResponse AddGst(AddGstRequest request)
        {
            return Execute((c) => { return c.AddGst(request); }, request);
        }

        public UpdateGstResponse UpdateGst(UpdateGstRequest request)
        {
            return Execute((c) => { return c.UpdateGst(request); }, request);
        }

        public DeleteGstResponse DeleteGst(DeleteGstRequest request)
        {
            return Execute((c) => { return c.DeleteGst(request); }, request);
        }

        public ImportLicenseResponse ImportLicense(ImportLicenseRequest request)
        {
            return Execute((c) => { return c.ImportLicense(request); }, request);
        }

        public FindLicenseResponse FindLicense(FindLicenseRequest request)
        {
            return Execute((c) => { return c.FindLicense(request); }, request);
        }

        public ValidateLicenseResponse ValidateLicense(ValidateLicenseRequest request)
        {
            return Execute((c) => { return c.ValidateLicense(request); }, request);
        }

        /// <summary>
        /// The result is whatever Execute returns. This class does no retries and does not check
        /// responses, so any handling of a failed send depends on the caller or the base class.
        /// </summary>
        public SendEmailResponse SendEmail(SendEmailRequest request)
        {
            return Execute((c) => { return c.SendEmail(request); }, request);
        }

        public SendSMSResponse SendSMS(SendSMSRequest request)
        {
            return Execute((c) => { return c.SendSMS(request); }, request);
        }

        /// <summary>
        /// The method follows the same Execute pattern even though it fetches data rather than
        /// changing it. Reads and writes are not told apart in this class.
        /// </summary>
        public GetSmsProviderResponse  GetSmsProvider(GetSmsProviderRequest request)
        {
            return Execute((c) => { return c.GetSmsProvider(request); }, request);
        }

        public FindContactSummaryResponse FindEntitiesAsContact(FindContactSummaryRequest request)
        {
            return Execute((c) => { return c.FindEntitiesAsContact(request); }, request);
        }

        public FindSmsTemplateResponse FindSmsTemplate(FindSmsTemplateRequest request)
        {
            return Execute((c) => { return c.FindSmsTemplate(request); }, request);
        }

        public FindEmailTemplateResponse FindEmailTemplate(FindEmailTemplateRequest request)
        {
            return Execute((c) => { return c.FindEmailTemplate(request); }, request);
        }

        public AddSmsTemplateResponse AddSmsTemplate(AddSmsTemplateRequest request)
        {
            return Execute((c) => { return c.AddSmsTemplate(request); }, request);
        }

        public AddEmailTemplateResponse AddEmailTemplate(AddEmailTemplateRequest request)
        {
            return Execute((c) => { return c.AddEmailTemplate(request); }, request);
        }

        public UpdateSmsTemplateResponse UpdateSmsTemplate(UpdateSmsTemplateRequest request)
        {
            return Execute((c) => { return c.UpdateSmsTemplate(request); }, request);
        }

        public UpdateEmailTemplateResponse UpdateEmailTemplate(UpdateEmailTemplateRequest request)
        {
            return Execute((c) => { return c.UpdateEmailTemplate(request); }, request);
        }

        public DeleteSmsTemplateResponse  DeleteSmsTemplate(DeleteSmsTemplateRequest request)
        {
            return Execute((c) => { return c.DeleteSmsTemplate(request); }, request);
        }

        public DeleteEmailTemplateResponse  DeleteEmailTemplate(DeleteEmailTemplateRequest request)
        {
            return Execute((c) => { return c.DeleteEmailTemplate(request); }, request);
        }

        public TranslateTemplateResponse TranslateTemplate(TranslateTemplateRequest request)
        {
            return Execute((c) => { return c.TranslateTemplate(request); }, request);
        }

        public GetFieldLibraryResponse GetFieldLibrary(GetFieldLibraryRequest request)
        {
            return Execute((c) => { return c.GetFieldLibrary(request); }, request);
        }

        public GetApiAccountBalanceResponse GetApiAccountBalance(GetApiAccountBalanceRequest request)
        {
            return Execute((c) => { return c.GetApiAccountBalance(request); }, request);
        }

        public FindCommunicationLogResponse FindCommunicationLog(FindCommunicationLogRequest request)
        {
            return Execute((c) => { return c.FindCommunicationLog(request); }, request);
        }

        public FindGstReturnResponse FindGstReturn(FindGstReturnRequest request)
        {
            return Execute((c) => { return c.FindGstReturn(request); }, request);
        }

        #endregion

        #region ISession Members

        /// <summary>
        /// The property is write-only, so an ISession holder can point this proxy at another
        /// session without building a new instance, but cannot read the current value back through
        /// it.
        /// </summary>
        public System.Guid UserSessionId
        {
            // Assigns the inherited SessionId. Any later call on this same instance sees the new
            // value, while earlier calls that have already completed are unaffected.
            set { this.SessionId = value; }
        }

        #endregion

        #region IAuditLogService Members

        /// <summary>
        /// Audit log queries go to the same URI and channel as the company operations, because this
        /// class has no separate channel or configuration for them.
        /// </summary>
        public FindAuditLogSummaryResponse FindAuditLogSummary(FindAuditLogSummaryRequest request)
        {
            return Execute((c) => { return c.FindAuditLogSummary(request); }, request);
        }

        /// <summary>
        /// Audit writes use the same Execute path as reads. Whether an audit entry is stored
        /// depends on the response returned, which this method passes back unexamined.
        /// </summary>
        public AuditResponse Audit(AuditRequest request)
        {
            return Execute((c) => { return c.Audit(request); }, request);
        }

        #endregion

        #region IRecordLockService Members

        /// <summary>
        /// FindRecordLock and the three lock operations below share the same channel type and
        /// session id as every other operation in this proxy.
        /// </summary>
        public FindRecordLockResponse FindRecordLock(FindRecordLockRequest request)
        {
            return Execute((c) => { return c.FindRecordLock(request); }, request);
        }

        /// <summary>
        /// Nothing in this class records which locks were acquired. A caller must therefore keep
        /// whatever data its release request needs.
        /// </summary>
        public RecordLockResponse AcquireLock(RecordLockRequest request)
        {
            return Execute((c) => { return c.AcquireLock(request); }, request);
        }

        /// <summary>
        /// A release is a separate round trip from the acquire, and nothing here pairs the two
        /// calls.
        /// </summary>
        public RecordReleaseLockResponse ReleaseLock(RecordReleaseLockRequest request)
        {
            return Execute((c) => { return c.ReleaseLock(request); }, request);
        }

        /// <summary>
        /// ReleaseAllLock is sent as a single call of its own. It does not loop over individual
        /// ReleaseLock calls.
        /// </summary>
        public RecordReleaseAllLockResponse ReleaseAllLock(RecordReleaseAllLockRequest request)
        {
            return Execute((c) => { return c.ReleaseAllLock(request); }, request);
        }

        #endregion

        #region ICustomListService Members

        /// <summary>
        /// The custom list operations go to the same service address as the company operations,
        /// because they use this class's single configuration override.
        /// </summary>
        public FindCustomListTypeResponse FindCustomListType(FindCustomListTypeRequest request)
        {
            return Execute((c) => { return c.FindCustomListType(request); }, request);
        }

        public FindCustomListResponse FindCustomList(FindCustomListRequest request)
        {
            return Execute((c) => { return c.FindCustomList(request); }, request);
        }

        public AddCustomListResponse AddCustomList(AddCustomListRequest request)
        {
            return Execute((c) => { return c.AddCustomList(request); }, request);
        }

        public UpdateCustomListResponse UpdateCustomList(UpdateCustomListRequest request)
        {
            return Execute((c) => { return c.UpdateCustomList(request); }, request);
        }

        public DeleteCustomListResponse DeleteCustomList(DeleteCustomListRequest request)
        {
            return Execute((c) => { return c.DeleteCustomList(request); }, request);
        }

        #endregion

        #region IInsuranceCompanyService Members

        /// <summary>
        /// The insurance company operations follow the same Execute pattern. The summary and full
        /// lookups are separate contract calls.
        /// </summary>
        public FindInsuranceCompanyResponse FindInsuranceCompany(FindInsuranceCompanyRequest request)
        {
            return Execute((c) => { return c.FindInsuranceCompany(request); }, request);
        }

        public FindInsuranceCompanySummaryResponse FindInsuranceCompanySummary(FindInsuranceCompanySummaryRequest request)
        {
            return Execute((c) => { return c.FindInsuranceCompanySummary(request); }, request);
        }

        public AddInsuranceCompanyResponse AddInsuranceCompany(AddInsuranceCompanyRequest request)
        {
            return Execute((c) => { return c.AddInsuranceCompany(request); }, request);
        }

        public UpdateInsuranceCompanyResponse UpdateInsuranceCompany(UpdateInsuranceCompanyRequest request)
        {
            return Execute((c) => { return c.UpdateInsuranceCompany(request); }, request);
        }

        /// <summary>
        /// The delete outcome is reported only through the returned response. This class keeps no
        /// local copy of insurance company data that would need updating afterwards.
        /// </summary>
        public DeleteInsuranceCompanyResponse DeleteInsuranceCompany(DeleteInsuranceCompanyRequest request)
        {
            return Execute((c) => { return c.DeleteInsuranceCompany(request); }, request);
        }

        #endregion
    }
}
