/*
 * Validates a payment paired with its due invoices by passing the tuple's Item1 and Item2 to
 * InvoicePaymentValidation, the only check listed.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    class CustomerPaymentValidator : ValidatorBase<Tuple<Payment, InvoiceDueSummary[]>>
    {
        protected override IEnumerable<IValidation> GetValidations(Tuple<Payment, InvoiceDueSummary[]> obj)
        {
            return new List<IValidation>
            {
                new InvoicePaymentValidation(obj.Item1,obj.Item2)
            };
        }
    }
}
