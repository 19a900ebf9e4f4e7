/*
 * Updates a vehicle maintenance date as a prevalence command. Execute looks up the stored record
 * by Id and passes it to Helper.Convert only when one is found. It performs no validation and no
 * uniqueness check.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;

    #endregion

    [Serializable]
    public class UpdateVehicleMaintenanceDateCommand : ICommand
    {
        private IVehicleMaintenanceDate vehicleMaintenanceDate;
        public UpdateVehicleMaintenanceDateCommand(IVehicleMaintenanceDate vehicleMaintenanceDate)
        {
            // Unlike most of the update commands, this constructor does not validate its argument.
            this.vehicleMaintenanceDate = vehicleMaintenanceDate;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var exist = theSystem.VehicleMaintenanceDates[vehicleMaintenanceDate.Id];
            // An Id with no stored record is skipped silently, with no exception.
            if (exist != null)
            {
                Helper.Convert<IVehicleMaintenanceDate, IVehicleMaintenanceDate>(vehicleMaintenanceDate, exist);
            }

            // Returns true whether or not a record was found, so callers cannot tell the two
            // outcomes apart.
            return true;
        }
    }
}
