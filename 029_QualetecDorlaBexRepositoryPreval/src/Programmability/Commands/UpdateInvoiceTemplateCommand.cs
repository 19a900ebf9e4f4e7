/*
 * Updates an invoice template by Id after checking that no other template has the same
 * Description. The object is validated at construction. Execute confirms the record exists, checks
 * uniqueness, and only then calls Helper.Convert and returns true.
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
    public class UpdateInvoiceTemplateCommand : ICommand
    {
        private readonly IInvoiceTemplate obj;

        public UpdateInvoiceTemplateCommand(IInvoiceTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.InvoiceTemplates[obj.Id];

            if (objForModify == null)
                throw new RecordNotFoundException("Invoice template");

            // Unlike the email template check, this comparison ignores case using the invariant
            // culture, so Labour and LABOUR count as duplicates; the template's own Id is
            // excluded.
            if (theSystem.InvoiceTemplates.Any(f => f.Description.Equals(obj.Description, StringComparison.InvariantCultureIgnoreCase) && !f.Id.Equals(obj.Id)))
                throw new DuplicateRecordException("Invoice template");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
