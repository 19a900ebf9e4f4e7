/*
 * Deletes one note from the prevalent DorlaBexSystem, found by the Id of the note given to the
 * constructor.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteNoteCommand : ICommand
    {
        private INote obj;

        public DeleteNoteCommand(INote obj)
        {
            // This runs when the command is built, before the command reaches the prevalence
            // engine. Replaying a serialized command does not call the constructor, so this check
            // is not repeated on replay.
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            INote oldObject = theSystem.Notes[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Note not found.");

            theSystem.Notes.Remove(oldObject);

            return true;
        }

        #endregion
    }
}
