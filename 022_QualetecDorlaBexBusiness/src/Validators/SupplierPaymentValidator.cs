/*
 * Validates a supplier payment paired with its due invoices by passing the tuple's Item1 and Item2
 * to SupplierInvoicePaymentValidation, the only check listed.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    class SupplierPaymentValidator : ValidatorBase<Tuple<Payment, SupplierInvoiceDueSummary[]>>
    {
        protected override IEnumerable<IValidation> GetValidations(Tuple<Payment, SupplierInvoiceDueSummary[]> obj)
        {
            return new List<IValidation>
            {
                new SupplierInvoicePaymentValidation(obj.Item1,obj.Item2)
            };
        }
    }
}
