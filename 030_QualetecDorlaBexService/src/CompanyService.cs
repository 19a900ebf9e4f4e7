using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class CompanyService : BaseService
        , ICompanyService
        , IAuditLogService
        , IRecordLockService
        , ICustomListService
        , IInsuranceCompanyService
    {
        public LoginResponse Login(LoginRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Login(request);
        }

        public LogoutResponse Logout(LogoutRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Logout(request);
        }

        public CompanyInfoResponse GetCompanyInformation(CompanyInfoRequest request)
        {
            return BusinessServices.CompanyBusinessService.GetCompany(request);
        }

        public ImportLicenseResponse ImportLicense(ImportLicenseRequest request)
        {
            return BusinessServices.CompanyBusinessService.ImportLicense(request);
        }
    }
}
