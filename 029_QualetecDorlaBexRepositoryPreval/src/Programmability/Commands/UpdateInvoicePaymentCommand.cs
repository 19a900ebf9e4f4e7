/*
 * Prevalence command that calls Helper.Convert with an IInvoicePayment and the stored payment of
 * the same Id, or throws RecordNotFoundException when none exists.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateInvoicePaymentCommand : ICommand
    {
        private IInvoicePayment obj;

        public UpdateInvoicePaymentCommand(IInvoicePayment obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // The Id is the only key used; the stored object is reached through the collection
            // indexer and stays in the collection afterwards.
            IInvoicePayment item = theSystem.InvoicePayments[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("InvoicePayment");

            Helper.Convert(obj, item);
            return true;
        }

        #endregion
    }
}
