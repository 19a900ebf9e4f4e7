/*
 * Records a supplier invoice in the system state as a serializable prevalence command. It
 * validates the invoice at construction and, at execution, refuses an invoice number that the same
 * supplier already uses.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// AddSupplierInvoiceCommand
    /// </summary>
    [Serializable]
    public class AddSupplierInvoiceCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddSupplierInvoiceCommand" /> class.
        /// </summary>
        /// <param name="obj">ISupplierInvoice</param>
        public AddSupplierInvoiceCommand(ISupplierInvoice obj)
        {
            // Validation happens when the command is created, before it reaches the system.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system">Object DorlaBexSystem</param>
        /// <returns>Object</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            // A clash needs a non-blank stored number that equals the new one ignoring case, plus
            // the same SupplierId. For example, "INV-7" then "inv-7" for supplier 5 is refused,
            // while "INV-7" for supplier 6 is accepted, and blank stored numbers never clash.
            if ((system as DorlaBexSystem).SupplierInvoices.Any(si => !string.IsNullOrWhiteSpace(si.SupplierInvoiceNumber)
                && si.SupplierInvoiceNumber.Equals(obj.SupplierInvoiceNumber, StringComparison.InvariantCultureIgnoreCase)
                && si.SupplierId == obj.SupplierId))
            {
                throw new DuplicateRecordException("The invoice number is already being used. Please type another number.");
            }

            dorlaBexSystem.SupplierInvoices.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (ISupplierInvoice)
        /// </summary>
        private ISupplierInvoice obj;
    }
}
