/*
 * Prevalence command that deletes an invoice payment from InvoicePayments by Id, or throws
 * RecordNotFoundException when no payment has that Id.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteInvoicePaymentCommand : ICommand
    {
        private IInvoicePayment obj;

        public DeleteInvoicePaymentCommand(IInvoicePayment obj)
        {
            // Only obj.Id is read by Execute, and the constructor does no validation.
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IInvoicePayment item = theSystem.InvoicePayments[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("InvoicePayment");

            // Returns whatever Remove gives for the stored item.
            return theSystem.InvoicePayments.Remove(item);
        }

        #endregion
    }
}
