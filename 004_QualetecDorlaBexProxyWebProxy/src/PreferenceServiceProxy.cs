/*
 * Forwards preference and number-setting operations to an IPreferenceServiceChannel through the
 * inherited Execute helper. Each method wraps the channel's same-named call in a lambda and passes
 * that lambda together with the request, then returns whatever Execute yields. The constructor
 * hands the session id, machine name, port and protocol type to ServiceProxyBase unchanged.
 * GetWebServiceConfig names the preference configuration entry, and UserSessionId can replace the
 * inherited SessionId afterwards.
 */
using Qualetec.DorlaBex.Service.Common;
using System;
namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    public class PreferenceServiceProxy : ServiceProxyBase<IPreferenceServiceChannel>, Qualetec.DorlaBex.Service.Contracts.IPreferenceService, ISession
    {
        /// <summary>
        /// The session parameter is called userSessionId here, but like the sibling proxies it is
        /// only passed on to the base constructor.
        /// </summary>
        public PreferenceServiceProxy(System.Guid userSessionId, string machineName, int port, int protocolType) : base(userSessionId, machineName, port, protocolType)
        {
        }
        /// <summary>
        /// Write-only; assigning it sets the inherited SessionId for this instance.
        /// </summary>
        public Guid UserSessionId
        {
            set { SessionId = value; }
        }
        public Qualetec.DorlaBex.Service.Common.Response.FindPreferenceResponse FindPreference(Qualetec.DorlaBex.Service.Common.Request.FindPreferenceRequest request)
        {
            // c is the channel supplied by Execute; the request goes through unchanged.
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindPreferenceRequest, Qualetec.DorlaBex.Service.Common.Response.FindPreferenceResponse>((c) =>
            {
                return c.FindPreference(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.FindPreferenceValueResponse FindPreferenceValue(Qualetec.DorlaBex.Service.Common.Request.FindPreferenceValueRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindPreferenceValueRequest, Qualetec.DorlaBex.Service.Common.Response.FindPreferenceValueResponse>((c) =>
            {
                return c.FindPreferenceValue(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.FindNumberSettingResponse FindNumberSetting(Qualetec.DorlaBex.Service.Common.Request.FindNumberSettingRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindNumberSettingRequest, Qualetec.DorlaBex.Service.Common.Response.FindNumberSettingResponse>((c) =>
            {
                return c.FindNumberSetting(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.UpdatePreferenceValueResponse UpdatePreferenceValue(Qualetec.DorlaBex.Service.Common.Request.UpdatePreferenceValueRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.UpdatePreferenceValueRequest, Qualetec.DorlaBex.Service.Common.Response.UpdatePreferenceValueResponse>((c) =>
            {
                return c.UpdatePreferenceValue(request);
            }, request);
        }
        /// <summary>
        /// The request and response types carry the Nummber spelling, while the method and channel
        /// call use UpdateNumberSetting. Each name must match its declaration in the contract and
        /// channel types for this to compile.
        /// </summary>
        public Qualetec.DorlaBex.Service.Common.Response.UpdateNummberSettingResponse UpdateNumberSetting(Qualetec.DorlaBex.Service.Common.Request.UpdateNummberSettingRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.UpdateNummberSettingRequest, Qualetec.DorlaBex.Service.Common.Response.UpdateNummberSettingResponse>((c) =>
            {
                return c.UpdateNumberSetting(request);
            }, request);
        }
        /// <summary>
        /// Placed after the operations, but as an override its position has no effect. It returns
        /// the preference entry used for every call on this proxy.
        /// </summary>
        protected override string GetWebServiceConfig()
        {
            return WebServiceConfiguration.Preference_WebService_Uri;
        }
    }
}
