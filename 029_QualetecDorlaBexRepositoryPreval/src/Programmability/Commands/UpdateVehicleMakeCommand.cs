/*
 * Updates a stored vehicle make as a prevalence command. Execute requires that a make with the
 * given Id exists. It then rejects a make name used by any other make and passes the incoming and
 * stored makes to Helper.Convert.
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

    #endregion

    [Serializable]
    public class UpdateVehicleMakeCommand : ICommand
    {
        private IVehicleMake vehicleMake;
        public UpdateVehicleMakeCommand(IVehicleMake vehicleMake)
        {
            // No validation is done at construction, unlike the vehicle and work order commands.
            this.vehicleMake = vehicleMake;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            IVehicleMake exist = theSystem.VehicleMakes[vehicleMake.Id];
            if (exist == null)
            {
                throw new RecordNotFoundException("VehicleMake");
            }

            // Names are compared case-insensitively across all makes, skipping the make's own Id.
            // Example: make 2 is "ford"; renaming make 4 to "Ford" throws
            // DuplicateRecordException, while resaving make 2 as "FORD" passes.
            if (theSystem.VehicleMakes.FirstOrDefault(vm => vm.Make.Equals(vehicleMake.Make, StringComparison.InvariantCultureIgnoreCase) && vm.Id != vehicleMake.Id) != null)
            {
                throw new DuplicateRecordException("VehicleMake");
            }

            Helper.Convert<IVehicleMake, IVehicleMake>(vehicleMake, exist);

            return true;
        }
    }
}
