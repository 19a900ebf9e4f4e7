/*
 * Exposes preferences and number settings as a per-call WCF service whose work is split between
 * two business services. PreferenceBusinessService answers the preference and number-setting
 * calls, and PreferenceValueBusinessService handles preference values. Each call is
 * session-checked through BaseService.Execute first.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class PreferenceService : BaseService,
        IPreferenceService
    {
        public PreferenceService()
        {

        }

        #region IPreferenceService

        public FindPreferenceResponse FindPreference(FindPreferenceRequest request)
        {
            return Execute(r => BusinessServices.PreferenceBusinessService.FindPreference(r), request);
        }

        /// <summary>
        /// Values are read and written through PreferenceValueBusinessService, separate from
        /// FindPreference, which uses PreferenceBusinessService.
        /// </summary>
        public FindPreferenceValueResponse FindPreferenceValue(FindPreferenceValueRequest request)
        {
            return Execute(r => BusinessServices.PreferenceValueBusinessService.FindPreferenceValue(r), request);
        }

        /// <summary>
        /// Number settings stay with PreferenceBusinessService for both reading and updating.
        /// </summary>
        public FindNumberSettingResponse FindNumberSetting(FindNumberSettingRequest request)
        {
            return Execute(r => BusinessServices.PreferenceBusinessService.FindNumberSetting(r), request);
        }

        public UpdatePreferenceValueResponse UpdatePreferenceValue(UpdatePreferenceValueRequest request)
        {
            return Execute(r => BusinessServices.PreferenceValueBusinessService.UpdatePreferenceValue(r), request);
        }

        public UpdateNummberSettingResponse UpdateNumberSetting(UpdateNummberSettingRequest request)
        {
            return Execute(r => BusinessServices.PreferenceBusinessService.UpdateNumberSetting(r), request);
        }

        #endregion
    }
}
