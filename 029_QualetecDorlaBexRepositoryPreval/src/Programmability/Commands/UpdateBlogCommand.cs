/*
 * Updates the blob stored under the supplied object's Id by passing the incoming object and the
 * stored record to Helper.Convert, then returns true. Unlike most update commands here, its
 * constructor runs no validation.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateBlogCommand : ICommand
    {
        private readonly IBlob obj;

        public UpdateBlogCommand(IBlob obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.Blobs[obj.Id];

            // A missing Id throws RecordNotFoundException instead of creating a record.
            if (objForModify == null)
                throw new RecordNotFoundException("Blob");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
