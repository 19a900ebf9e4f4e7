/*
 * Deletes one quote from the prevalent DorlaBexSystem, matching on the Id of the quote passed in.
 */
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using System;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteQuoteCommand : ICommand
    {
        private IQuote obj;

        public DeleteQuoteCommand(IQuote obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // The stored quote, not the caller's object, is handed to Remove, and Remove's return
            // value is the command's result.
            IQuote oldObject = theSystem.Quotes[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Quote");

            return theSystem.Quotes.Remove(oldObject);
        }
        #endregion
    }
}
