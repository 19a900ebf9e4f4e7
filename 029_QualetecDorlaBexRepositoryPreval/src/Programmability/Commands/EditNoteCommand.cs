/*
 * Prevalence command that field-validates an edited note in its constructor. When executed, it
 * passes the note and the stored note with the same Id to Helper.Convert.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditNoteCommand:ICommand
    {
        private INote obj;
        public EditNoteCommand(INote obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            // The cast and the lookup share one expression, so a system argument of another type
            // fails right here.
            var note = (system as DorlaBexSystem).Notes[obj.Id];

            if (note == null)
            {
                // A missing note surfaces as ArgumentException.
                throw new ArgumentException("Note not found.");
            }

            Helper.Convert(obj, note);

            return true;
        }
    }
}
