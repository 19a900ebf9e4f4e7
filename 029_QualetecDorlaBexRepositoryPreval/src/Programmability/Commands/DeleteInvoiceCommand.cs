/*
 * Deletes one invoice from the prevalent DorlaBexSystem, matching on the Id of the invoice given
 * to the constructor.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteInvoiceCommand : ICommand
    {
        private IInvoice _invoice;

        public DeleteInvoiceCommand(IInvoice invoice)
        {
            _invoice = invoice;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            // If system is not a DorlaBexSystem, the as-cast yields null and the next line throws
            // NullReferenceException.
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IInvoice oldObject = theSystem.Invoices[_invoice.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Invoice");


            return theSystem.Invoices.Remove(oldObject);
        }

        #endregion
    }
}
