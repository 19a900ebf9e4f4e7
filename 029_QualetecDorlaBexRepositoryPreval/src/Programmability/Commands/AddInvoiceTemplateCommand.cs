/*
 * Command that validates an invoice template when it is built and adds it to
 * DorlaBexSystem.InvoiceTemplates on Execute, returning true on success.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddInvoiceTemplateCommand : ICommand
    {
        private IInvoiceTemplate obj;

        public AddInvoiceTemplateCommand(IInvoiceTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            
            // Templates are unique by description, compared ignoring case: "Standard" is rejected
            // when "STANDARD" exists. A match throws DuplicateRecordException.
            if ((system as DorlaBexSystem).InvoiceTemplates.Any(f => f.Description.Equals(obj.Description, StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new DuplicateRecordException("Invoice template");
            }
            
            s.InvoiceTemplates.Add(obj);
            return true;
        }

        #endregion
    }
}
