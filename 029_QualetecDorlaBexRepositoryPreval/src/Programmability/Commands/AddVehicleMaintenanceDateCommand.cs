using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// AddVehicleMaintenanceDateCommand
    /// </summary>
    [Serializable]
    public class AddVehicleMaintenanceDateCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddVehicleMaintenanceDateCommand" /> class.
        /// </summary>
        /// <param name="obj">IVehicleMaintenanceDate</param>
        public AddVehicleMaintenanceDateCommand(IVehicleMaintenanceDate obj)
        {
            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system">Object DorlaBexSystem</param>
        /// <returns>Object</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            if ((system as DorlaBexSystem).VehicleMaintenanceDates[obj.Id] == null)
            {
                dorlaBexSystem.VehicleMaintenanceDates.Add(obj);
            }

            return true;
        }

        /// <summary>
        /// Object Variable (IVehicleMaintenanceDate)
        /// </summary>
        private IVehicleMaintenanceDate obj;
    }
}
