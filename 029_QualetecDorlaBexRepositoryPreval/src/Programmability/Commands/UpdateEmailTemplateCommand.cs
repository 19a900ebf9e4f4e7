/*
 * Updates an email template by Id after checking that no other template uses its TemplateName. The
 * object is validated at construction. Execute checks existence, then uniqueness, and only then
 * calls Helper.Convert, so a failed check leaves the stored record untouched.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;
using DuplicateRecordException = Qualetec.DorlaBex.Service.Common.Exceptions.DuplicateRecordException;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateEmailTemplateCommand : ICommand
    {
        private readonly IEmailTemplate obj;

        public UpdateEmailTemplateCommand(IEmailTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.EmailTemplates[obj.Id];

            if (objForModify == null)
                throw new RecordNotFoundException("Email template");

            // The name match is ordinal and case-sensitive. The template's own Id is excluded, so
            // saving without renaming passes.
            if (theSystem.EmailTemplates.Any(f => f.TemplateName.Equals(obj.TemplateName) && !f.Id.Equals(obj.Id)))
                throw new DuplicateRecordException("Email template");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
