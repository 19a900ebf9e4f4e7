/*
 * Prevalence command that deletes the stored IVehicleModel matching the given Id, throwing
 * RecordNotFoundException when VehicleModels has no such entry.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteVehicleModelCommand : ICommand
    {
        private IVehicleModel obj;

        public DeleteVehicleModelCommand(IVehicleModel obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IVehicleModel item = theSystem.VehicleModels[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("VehicleModel");

            // The result of Remove becomes the command's result, unlike the add and update
            // commands, which return true or throw.
            return theSystem.VehicleModels.Remove(item);
        }

        #endregion
    }
}
