/*
 * Prevalence command that applies an edited payment term onto the stored one with the same Id via
 * Helper.Convert, with no field validation.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditPaymentTermCommand:ICommand
    {
        private IPaymentTerm obj;
        public EditPaymentTermCommand(IPaymentTerm obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;
            var paymentTerm = theSystem.PaymentTerms[obj.Id];

            if (paymentTerm == null)
            {
                throw new ArgumentException("Payment Term not found");
            }

            Helper.Convert(obj, paymentTerm);
            
            // The result is the captured payment term object itself, not the stored record and not
            // true as the other edit commands return.
            return obj;
        }
    }
}
