/*
 * Prevalence command that validates an edited invoice when it is built and rejects a number
 * already used by another invoice. It then applies the edit to the stored invoice with the same Id
 * via Helper.Convert.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditInvoiceCommand : ICommand
    {
        private IInvoice _invoice;

        public EditInvoiceCommand(IInvoice invoice)
        {
            ValidationHelper.EnsureFieldValid(invoice);
            _invoice = invoice;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // Another invoice with the same number, compared case-insensitively, blocks the edit:
            // editing to "inv-7" fails if a different Id holds "INV-7", while keeping the
            // invoice's own number passes.
            var record =
                (system as DorlaBexSystem).Invoices.FirstOrDefault(
                    inv =>
                    inv.InvoiceNumber.Equals(_invoice.InvoiceNumber, StringComparison.InvariantCultureIgnoreCase)
                    && inv.Id != _invoice.Id);

            if (record != null)
            {
                throw new ArgumentException("Not allowed duplicated invoice");
            }

            // Because the duplicate check runs first, an unknown Id with a clashing number yields
            // ArgumentException, not RecordNotFoundException.
            var oldInvoice = theSystem.Invoices[_invoice.Id];
            if (oldInvoice == null)
            {
                throw new RecordNotFoundException("Invoice");
            }
            
            Helper.Convert(_invoice, oldInvoice);

            return true;
        }
    }
}
