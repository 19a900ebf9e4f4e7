/*
 * Adds a vehicle model to the system state as a serializable prevalence command. It refuses a
 * model whose Id is already present or whose name already exists under the same make.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// AddVehicleModelCommand
    /// </summary>
    [Serializable]
    public class AddVehicleModelCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddVehicleModelCommand" /> class.
        /// </summary>
        /// <param name="obj">IVehicleModel</param>
        public AddVehicleModelCommand(IVehicleModel obj)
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

            // The Id indexer yields null when no model has that Id, so a non-null result means the
            // Id is taken.
            if ((system as DorlaBexSystem).VehicleModels[obj.Id] != null)
            {
                // Separate messages tell an Id clash apart from a name clash.
                throw new DuplicateRecordException("VehicleModel --> Id");
            }

            // Names clash only within one make and ignoring case: "Civic" then "civic" for MakeId
            // 3 is refused, while "Civic" for MakeId 4 is accepted.
            if ((system as DorlaBexSystem).VehicleModels.FirstOrDefault(vm => vm.Model.Equals(obj.Model, StringComparison.InvariantCultureIgnoreCase) && vm.MakeId == obj.MakeId) != null)
            {
                throw new DuplicateRecordException("VehicleModel --> Model Name");
            }

            dorlaBexSystem.VehicleModels.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (IVehicleModel)
        /// </summary>
        private IVehicleModel obj;
    }
}
