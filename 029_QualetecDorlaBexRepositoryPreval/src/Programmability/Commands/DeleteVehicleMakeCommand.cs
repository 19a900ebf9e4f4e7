/*
 * Prevalence command that removes a vehicle make from VehicleMakes by Id, raising
 * RecordNotFoundException if no make with that Id is stored.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteVehicleMakeCommand : ICommand
    {
        private IVehicleMake obj;

        public DeleteVehicleMakeCommand(IVehicleMake obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        /// <summary>
        /// A second delete for the same Id finds nothing and throws, so a repeated delete is not
        /// silently accepted.
        /// </summary>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IVehicleMake item = theSystem.VehicleMakes[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("VehicleMake");

            return theSystem.VehicleMakes.Remove(item);
        }

        #endregion
    }
}
