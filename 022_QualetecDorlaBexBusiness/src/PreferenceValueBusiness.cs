/*
 * Reads and updates preference values. A read may name its preference by Id or by PreferenceType;
 * with a type, the first preference of that type supplies the Id. An update copies only the Value
 * of each incoming item onto its stored record and commits all of them together in one UnitOfWork.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business
{
    public class PreferenceValueBusiness : IPreferenceValueBusiness
    {
        public FindPreferenceValueResponse FindPreferenceValue(FindPreferenceValueRequest request)
        {

            // When no PreferenceId is given, PreferenceType must be positive: 0 or -1 throws,
            // while 3 looks up the first preference of type 3.
            if (request.PreferenceId == Guid.Empty)
            {
                if (request.PreferenceType == 0 || request.PreferenceType < 0)
                {
                    throw new ArgumentException("PreferenceType undefined");
                }
                var p = Repositories.PreferenceRepository
                                    .FindPreference(new FindPreferenceRequest() { PreferenceType = request.PreferenceType }).Records
                                    .FirstOrDefault();
                if (p == null)
                {
                    // If no preference of the requested type exists, the result is a successful
                    // response with an empty list rather than an error.
                    return new FindPreferenceValueResponse()
                    {
                        Success = true,
                        PreferenceValues = new IPreferenceValue[0].ConvertPreferenceValue().ToArray()
                    };
                }
                // The resolved Id is written back into the caller's request object, and that
                // object is then passed on to the value query.
                request.PreferenceId = p.Id;
            }
            var qr = Repositories.PreferenceValueRepository.FindPreferenceValue(request);
            var ret = new FindPreferenceValueResponse()
            {
                Success = true,
                PreferenceValues = qr.Records.ConvertPreferenceValue().ToArray()
            };
            return ret;
        }

        public UpdatePreferenceValueResponse UpdatePreferenceValue(UpdatePreferenceValueRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                var repo = Repositories.PreferenceValueRepository;
                // Every lookup runs before Commit, so a single unknown value throws out of the
                // loop and Commit is never reached.
                request.PreferenceValues.ToList().ForEach(pv => {
                    var preferenceValue = GetPreferenceValueToUpdate(pv);
                    uow.RegisterChanged(preferenceValue, repo);
                });
                uow.Commit();
                var ret = new UpdatePreferenceValueResponse()
                {
                    Success = true
                };
                return ret;
            }
        }

        /// <summary>
        /// Finds the stored value that matches both Id and PreferenceId and throws when none does;
        /// only Value is changed on the returned record.
        /// </summary>
        private IPreferenceValue GetPreferenceValueToUpdate(PreferenceValue pv)
        {
            var pvDb = Repositories.PreferenceValueRepository.FindPreferenceValue(new FindPreferenceValueRequest()
            {
                Id = pv.Id,
                PreferenceId = pv.PreferenceId
            }).Records.FirstOrDefault();
            if (pvDb == null)
            {
                throw new ArgumentNullException("PreferenceValue could not be found");
            }

            pvDb.Value = pv.Value;
            return pvDb;
        }
    }
}
