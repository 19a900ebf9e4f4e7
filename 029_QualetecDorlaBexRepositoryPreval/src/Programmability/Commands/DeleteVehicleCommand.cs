/*
 * Prevalence command that deletes a vehicle by Id, throwing the service-common
 * RecordNotFoundException when the lookup returns null.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteVehicleCommand:ICommand
    {
        private IVehicle obj;
        public DeleteVehicleCommand(IVehicle obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            var vehicle = theSystem.Vehicles[obj.Id];

            if (vehicle == null)
            {
                throw new RecordNotFoundException("vehicle");
            }

            // Returns what Remove reports rather than a fixed true, unlike the SMS template and
            // work order template deletes.
            return theSystem.Vehicles.Remove(vehicle);
        }
    }
}
