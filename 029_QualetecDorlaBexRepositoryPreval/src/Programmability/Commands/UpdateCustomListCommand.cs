/*
 * Updates the custom list stored under the supplied object's Id through Helper.Convert and returns
 * true; the constructor accepts the object without validation.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateCustomListCommand : ICommand
    {
        private readonly ICustomList obj;

        public UpdateCustomListCommand(ICustomList obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.CustomList[obj.Id];

            // This RecordNotFoundException comes from the Repository.Prevalence.Exceptions
            // namespace, the only exceptions namespace imported here.
            if (objForModify == null)
                throw new RecordNotFoundException("CustomList");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
