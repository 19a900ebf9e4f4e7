/*
 * A serializable prevalence command that stores a document in the Photos collection of the
 * DorlaBexSystem and rejects an Id that is already stored.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddPhotoCommand : ICommand
    {
        private IDocument obj;

        public AddPhotoCommand(IDocument obj)
        {
            // The document is validated when the command is built, before it can run.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A photo already stored under this Id throws, and nothing is added.
            if (theSystem.Photos[obj.Id] != null)
                throw new DuplicateRecordException("Photo");

            theSystem.Photos.Add(obj);
            return true;
        }

        #endregion
    }
}
