/*
 * Command that adds an invoice payment to DorlaBexSystem.InvoicePayments with no validation and no
 * duplicate check. Execute returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddInvoicePaymentCommand : ICommand
    {
        private IInvoicePayment obj;

        public AddInvoicePaymentCommand(IInvoicePayment obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            (system as DorlaBexSystem).InvoicePayments.Add(obj);
            return true;
        }

        #endregion
    }
}
