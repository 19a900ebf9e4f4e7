/*
 * Composite format patterns for the web service endpoint addresses: String.Format puts argument 2
 * in the scheme position, argument 0 in the host and argument 1 in the port. The arguments
 * ("server", 8080, "https") therefore give an https address on server port 8080, followed by the
 * service path.
 */
namespace Qualetec.DorlaBex.Service.Common
{
    public class WebServiceConfiguration
    {
        public static readonly string Company_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/CompanyWebService";

        public static readonly string ApplicationSession_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/ApplicationSessionWebService";

        public static readonly string Preference_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/PreferenceWebService";

        public static readonly string Security_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/SecurityWebService";

        public static readonly string ProductItem_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/ProductItemWebService";

        public static readonly string AccountPayable_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/AccountPayableWebService";

        public static readonly string AccountReceivable_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/AccountReceivableWebService";

        public static readonly string Document_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/DocumentWebService";

        public static readonly string LineItem_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/LineItemWebService";

        public static readonly string Report_WebService_Uri = "{2}://{0}:{1}/QualetecWebContract/ReportWebService";
    }
}
