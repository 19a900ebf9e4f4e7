/*
 * Updates the GST code stored under the supplied object's Id. The object is validated at
 * construction; Execute looks it up in Gsts, hands the incoming and stored records to
 * Helper.Convert and returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateGstCommand : ICommand
    {
        private readonly IGstCode obj;

        public UpdateGstCommand(IGstCode obj)
        {
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.Gsts[obj.Id];

            // An unknown Id throws RecordNotFoundException with nothing changed.
            if (objForModify == null)
                throw new RecordNotFoundException("Gst");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
