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
    /// AddVehicleCommand
    /// </summary>
    [Serializable]
    public class AddVehicleCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddVehicleCommand" /> class.
        /// </summary>
        /// <param name="obj">IVehicle</param>
        public AddVehicleCommand(IVehicle obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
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

            if ((system as DorlaBexSystem).Vehicles.FirstOrDefault(v => v.RegistrationNo.Equals(obj.RegistrationNo, StringComparison.InvariantCultureIgnoreCase)) != null)
            {
                throw new DuplicateRecordException("RegistrationNo");
            }

            dorlaBexSystem.Vehicles.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (IVehicle)
        /// </summary>
        private IVehicle obj;
    }
}
