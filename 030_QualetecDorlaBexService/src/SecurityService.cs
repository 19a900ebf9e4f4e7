using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Business.Loader;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SecurityService : BaseService, ISecurityService
    {
        public LoginResponse Login(LoginRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Login(request);
        }

        public LogoutResponse Logout(LogoutRequest request)
        {
            return BusinessServices.UserCredentialBusiness.Logout(request);
        }
    }
}
