/*
 * Prevalence command that removes a supplier invoice by Id, throwing RecordNotFoundException when
 * it is absent and returning the collection's Remove result otherwise.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteSupplierInvoiceCommand:ICommand
    {
        private ISupplierInvoice obj;
        public DeleteSupplierInvoiceCommand(ISupplierInvoice obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            // Only the Id of the captured invoice is used; its other fields play no part in the
            // deletion.
            var invoice=theSystem.SupplierInvoices[obj.Id];

            if (invoice==null)
            {
                throw new RecordNotFoundException("Supplier Invoice");
            }

            return theSystem.SupplierInvoices.Remove(invoice);
        }
    }
}
