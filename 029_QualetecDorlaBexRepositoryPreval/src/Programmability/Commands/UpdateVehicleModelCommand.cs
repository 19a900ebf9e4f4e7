/*
 * Updates a stored vehicle model as a prevalence command. Execute needs the model's Id to exist,
 * then blocks a model name already used under the same make by another model. After both checks it
 * hands the incoming and stored models to Helper.Convert. The argument is not validated at
 * construction.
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
    public class UpdateVehicleModelCommand : ICommand
    {
        private IVehicleModel vehicleModel;
        public UpdateVehicleModelCommand(IVehicleModel vehicleModel)
        {
            this.vehicleModel = vehicleModel;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            IVehicleModel exist = theSystem.VehicleModels[vehicleModel.Id];
            if (exist == null)
            {
                throw new RecordNotFoundException("VehicleModel");
            }

            // Uniqueness is scoped to MakeId: a case-insensitive name match counts only within the
            // same make and excludes the model's own Id. Example: model 1 "focus" under make 2
            // blocks model 9 "FOCUS" under make 2, but not under make 3.
            if (theSystem.VehicleModels.FirstOrDefault(vm => vm.Model.Equals(vehicleModel.Model, StringComparison.InvariantCultureIgnoreCase) && vm.MakeId == vehicleModel.MakeId && vm.Id != vehicleModel.Id) != null)
            {
                throw new DuplicateRecordException("VehicleModel --> Model Name");
            }

            Helper.Convert<IVehicleModel, IVehicleModel>(vehicleModel, exist);

            return true;
        }
    }
}
