/*
 * Applies an edited payment to the stored payment with the same Id through Helper.Convert. An
 * unknown Id raises RecordNotFoundException.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [System.Serializable]
    public class UpdatePaymentCommand : ICommand
    {
        private IPayment obj;
        public UpdatePaymentCommand(IPayment obj)
        {
            // Validation runs in the constructor, so a payment with invalid fields fails when the
            // command is built, before the command can be executed.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            IPayment item = (system as DorlaBexSystem).Payments[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Payment");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
