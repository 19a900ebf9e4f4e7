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
    /// AddVehicleMakeCommand
    /// </summary>
    [Serializable]
    public class AddVehicleMakeCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddVehicleMakeCommand" /> class.
        /// </summary>
        /// <param name="obj">IVehicleMake</param>
        public AddVehicleMakeCommand(IVehicleMake obj)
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

            if ((system as DorlaBexSystem).VehicleMakes[obj.Id] != null || (system as DorlaBexSystem).VehicleMakes.FirstOrDefault(v => v.Make.Equals(obj.Make, StringComparison.InvariantCultureIgnoreCase)) != null)
            {
                throw new DuplicateRecordException("VehicleMake");
            }

            dorlaBexSystem.VehicleMakes.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (IVehicleMake)
        /// </summary>
        private IVehicleMake obj;
    }
}
