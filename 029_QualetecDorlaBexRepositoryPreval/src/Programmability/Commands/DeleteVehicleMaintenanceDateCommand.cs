/*
 * Prevalence command that deletes a vehicle maintenance date by Id and succeeds silently when no
 * such record exists.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteVehicleMaintenanceDateCommand:ICommand
    {
        private IVehicleMaintenanceDate obj;
        public DeleteVehicleMaintenanceDateCommand(IVehicleMaintenanceDate obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;
            var vmd=theSystem.VehicleMaintenanceDates[obj.Id];

            // A missing record is not an error here, so repeated deletes of the same Id each
            // return true.
            if (vmd != null)
            {
                theSystem.VehicleMaintenanceDates.Remove(vmd);    
            }
            
            return true;
        }
    }
}
