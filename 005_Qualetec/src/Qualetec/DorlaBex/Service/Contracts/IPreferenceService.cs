/*
 * Declares five request-reply WCF operations, three finds and two updates, covering preferences,
 * preference values and number settings. Each operation takes one request message and returns one
 * response.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IPreferenceService
    {
        [OperationContract]
        FindPreferenceResponse FindPreference(FindPreferenceRequest request);

        [OperationContract]
        FindPreferenceValueResponse FindPreferenceValue(FindPreferenceValueRequest request);

        [OperationContract]
        FindNumberSettingResponse FindNumberSetting(FindNumberSettingRequest request);

        [OperationContract]
        UpdatePreferenceValueResponse UpdatePreferenceValue(UpdatePreferenceValueRequest request);

        /// <summary>
        /// Clients call UpdateNumberSetting; its message types are UpdateNummberSettingRequest and
        /// UpdateNummberSettingResponse, spelled as declared.
        /// </summary>
        [OperationContract]
        UpdateNummberSettingResponse UpdateNumberSetting(UpdateNummberSettingRequest request);
    }
}
