/*
 * Deletes one invoice template from the prevalent DorlaBexSystem. When no template has the given
 * Id, it throws RecordNotFoundException from the Service.Common.Exceptions namespace.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteInvoiceTemplateCommand : ICommand
    {
        private IInvoiceTemplate obj;

        public DeleteInvoiceTemplateCommand(IInvoiceTemplate obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IInvoiceTemplate oldObject = theSystem.InvoiceTemplates[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Invoice template");

            // The result of Remove is discarded, and the command returns true once the template
            // was found.
            theSystem.InvoiceTemplates.Remove(oldObject);
            return true;
        }

        #endregion
    }
}
