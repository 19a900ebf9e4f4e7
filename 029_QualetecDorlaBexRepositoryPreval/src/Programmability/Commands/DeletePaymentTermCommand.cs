/*
 * Deletes one payment term from the prevalent DorlaBexSystem, looking it up by the Id of the given
 * term.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeletePaymentTermCommand : ICommand
    {
        private IPaymentTerm obj;

        public DeletePaymentTermCommand(IPaymentTerm obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A null lookup throws RecordNotFoundException before any change. Otherwise the stored
            // term is removed and Remove's result is returned.
            IPaymentTerm oldObject = theSystem.PaymentTerms[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("payment term not found");

            return theSystem.PaymentTerms.Remove(oldObject);
        }
        #endregion
    }
}
