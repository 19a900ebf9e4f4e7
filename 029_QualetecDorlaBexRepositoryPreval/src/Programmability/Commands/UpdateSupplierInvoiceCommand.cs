/*
 * Updates a stored supplier invoice as a prevalence command. The command is checked when it is
 * built. When Execute runs against the system, it rejects an invoice number already used by
 * another invoice of the same supplier, then looks up the stored invoice by Id and hands it to
 * Helper.Convert together with the incoming one.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

    using System;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Exceptions;
    using Qualetec.Validation;

    #endregion

    /// <summary>
    /// Marked Serializable because the prevalence engine serializes each command it logs.
    /// </summary>
    [Serializable]
    public class UpdateSupplierInvoiceCommand : ICommand
    {
        private ISupplierInvoice supplierInvoice;
        public UpdateSupplierInvoiceCommand(ISupplierInvoice supplierInvoice)
        {
            // Validation runs once, when the command is constructed, and not when Execute is run.
            ValidationHelper.EnsureFieldValid(supplierInvoice);
            this.supplierInvoice = supplierInvoice;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // Match rule: same supplier, different Id, non-blank number, case-insensitive compare.
            // Example: supplier 7 has invoice 1 numbered "inv-10"; updating invoice 2 of supplier
            // 7 to "INV-10" throws, while the same number under supplier 8 passes. This check runs
            // before the existence check, so an unknown Id whose number clashes reports a
            // duplicate rather than a missing record.
            if ((system as DorlaBexSystem).SupplierInvoices.Where(si => (!String.IsNullOrWhiteSpace(si.SupplierInvoiceNumber) && si.SupplierInvoiceNumber.Equals(supplierInvoice.SupplierInvoiceNumber, StringComparison.InvariantCultureIgnoreCase) && (!si.Id.Equals(supplierInvoice.Id) && si.SupplierId.Equals(supplierInvoice.SupplierId)))).Any())
            {
                throw new DuplicateRecordException("The invoice number is already being used. Please type another number.");
            }


            // The stored instance found here is the one passed to Helper.Convert below.
            ISupplierInvoice existing = theSystem.SupplierInvoices[supplierInvoice.Id];
            
            if (existing == null)
            {
                throw new RecordNotFoundException("Supplier Invoice");
            }

            Helper.Convert<ISupplierInvoice, ISupplierInvoice>(supplierInvoice, existing);

            return true;
        }
    }
}
