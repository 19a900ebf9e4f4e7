/*
 * Rejects a vehicle whose RegistrationNo is already held by another vehicle returned from the
 * vehicle repository.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class VehicleRegNumberDuplicateValidation : IValidation
    {
        private Service.Common.DTO.Vehicle _obj;
        public VehicleRegNumberDuplicateValidation(Service.Common.DTO.Vehicle obj)
        {
            _obj = obj;
        }

        public Exception Exception
        {
            get { return new Exception("Vehicle Registration Number already exists"); }
        }

        public bool IsValid
        {
            get
            {
                // A blank or whitespace registration number is not checked and passes.
                if (string.IsNullOrWhiteSpace(_obj.RegistrationNo))
                    return true;

                // The request sets no criteria; the registration match is made below over the
                // returned Records.
                var findRequest = new FindVehicleRequest();

                // Case-insensitive invariant match that excludes the vehicle's own Id; e.g. saving
                // "ab12" while another vehicle holds "AB12" fails.
                var obj = Repositories.VehicleRepository.FindVehicle(findRequest).Records.Where(v=>v.RegistrationNo.Equals(_obj.RegistrationNo,StringComparison.InvariantCultureIgnoreCase) && v.Id!= _obj.Id);
                if (!obj.Any())
                    return true;

                return false;
            }
        }
    }
}
