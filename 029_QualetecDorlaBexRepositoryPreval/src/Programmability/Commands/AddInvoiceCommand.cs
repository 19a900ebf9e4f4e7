/*
 * Command that validates an invoice when it is built and adds it to DorlaBexSystem.Invoices on
 * Execute, provided its invoice number is unused.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddInvoiceCommand : ICommand
    {
        IInvoice _invoice;

        public AddInvoiceCommand(IInvoice invoice)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(invoice);
            _invoice = invoice;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;

            // Invoice numbers are compared ignoring case, so "inv-001" collides with "INV-001". A
            // collision raises ArgumentException.
            if ((system as DorlaBexSystem).Invoices.FirstOrDefault(inv => inv.InvoiceNumber.Equals(_invoice.InvoiceNumber, StringComparison.InvariantCultureIgnoreCase)) != null)
            {
                throw new ArgumentException("Not allowed duplicated invoice");
            }
            
            s.Invoices.Add(_invoice);
            // Returns the invoice object rather than true.
            return _invoice;
        }
        #endregion
    }
}
