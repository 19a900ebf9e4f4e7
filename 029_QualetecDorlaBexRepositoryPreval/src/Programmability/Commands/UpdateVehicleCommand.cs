/*
 * Updates a stored vehicle as a prevalence command. The vehicle is validated at construction.
 * Execute first makes sure a vehicle with that Id exists. It then refuses a registration number
 * held by any other vehicle, and only after both checks passes the incoming and stored vehicles to
 * Helper.Convert.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

    using System;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

    #endregion

    [Serializable]
    public class UpdateVehicleCommand : ICommand
    {
        private IVehicle vehicle;
        public UpdateVehicleCommand(IVehicle vehicle)
        {
            ValidationHelper.EnsureFieldValid(vehicle);
            this.vehicle = vehicle;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // The existence check comes first here, so an unknown Id reports not found even when
            // its registration number is also duplicated.
            var exist = theSystem.Vehicles[vehicle.Id];
            if (exist == null)
            { 
                throw new RecordNotFoundException("vehicle not found");
            }

            // Case-insensitive, system-wide comparison that skips the vehicle itself. Example:
            // vehicle 3 holds "ab12cde"; giving vehicle 5 "AB12CDE" throws, while resaving vehicle
            // 3 with "AB12CDE" passes.
            if ((theSystem as DorlaBexSystem).Vehicles.Where(v => v.RegistrationNo.Equals(vehicle.RegistrationNo, StringComparison.InvariantCultureIgnoreCase) && !v.Id.Equals(vehicle.Id)).Any())
            {
                throw new DuplicateRecordException("Duplicate registration number not allowed");
            }
            Helper.Convert<IVehicle, IVehicle>(vehicle, exist);

            return true;
        }
    }
}
