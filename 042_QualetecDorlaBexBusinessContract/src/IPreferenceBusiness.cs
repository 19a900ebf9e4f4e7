/*
 * Declares preference operations: finding preferences, and finding or updating number settings,
 * each with its own request and response types.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IPreferenceBusiness
    {
        FindPreferenceResponse FindPreference(FindPreferenceRequest request);
        FindNumberSettingResponse FindNumberSetting(FindNumberSettingRequest request);
        UpdateNummberSettingResponse UpdateNumberSetting(UpdateNummberSettingRequest request);
    }
}
