/*
 * Reads preferences and number settings, and updates the length, prefix and suffix of existing
 * number settings inside a single session-bound UnitOfWork. Lookups need no session, while the
 * update validates the session first and reaches Commit only after every requested key has been
 * found.
 */
using System;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Domain.DomainObjects;

namespace Qualetec.DorlaBex.Business
{
    public class PreferenceBusiness : IPreferenceBusiness
    {
        public FindPreferenceResponse FindPreference(FindPreferenceRequest request)
        {
            var qr = Repositories.PreferenceRepository.FindPreference(request);
            var ret = new FindPreferenceResponse()
            {
                Success = true,
                Preferences = qr.Records.ConvertPreference().ToArray()
            };
            return ret;
        }

        /// <summary>
        /// A null or empty Keys list returns every number setting; otherwise only settings whose
        /// Key passes Contains on the Keys collection are kept.
        /// </summary>
        public FindNumberSettingResponse FindNumberSetting(FindNumberSettingRequest request)
        {
            var qr = Repositories.NumberSetting.Find();
            if (request.Keys != null && request.Keys.Any())
            {
                qr = qr.Where(n => request.Keys.Contains(n.Key));
            }
            FindNumberSettingResponse ret = new FindNumberSettingResponse()
            { 
                Success = true,
                NumberSettings = Helper.Convert<Domain.DomainObjects.NumberSetting, Service.Common.DTO.NumberSetting>(qr).ToArray()
            };
            return ret;
        }

        /// <summary>
        /// Settings are applied in request order, and only Length, Prefix and Suffix are copied
        /// onto the stored record.
        /// </summary>
        public UpdateNummberSettingResponse UpdateNumberSetting(UpdateNummberSettingRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var unit = new UnitOfWork(session))
            {
                foreach (var number in request.NumberSettings)
                {
                    // Keys are matched case-insensitively here, so a request key "invoice" finds a
                    // stored "Invoice", unlike the Contains filter in FindNumberSetting.
                    var n = Repositories.NumberSetting.Find().FirstOrDefault(ns => ns.Key.Equals(number.Key, StringComparison.InvariantCultureIgnoreCase));
                    if (n == null)
                    {
                        // An unknown key returns at once, before Commit is called, so changes
                        // registered for earlier keys in the same request are not committed by
                        // this call.
                        return new UpdateNummberSettingResponse()
                        { 
                            Success = false,
                            Message = "Number setting not exist"
                        };
                    }
                    n.Length = number.Length;
                    n.Prefix = number.Prefix;
                    n.Suffix = number.Suffix;
                    unit.RegisterChanged(n, Repositories.NumberSetting);
                }
                unit.Commit();
            }
            var ret = new UpdateNummberSettingResponse()
            {
                Success = true
            };
            return ret;
        }
    }
}
