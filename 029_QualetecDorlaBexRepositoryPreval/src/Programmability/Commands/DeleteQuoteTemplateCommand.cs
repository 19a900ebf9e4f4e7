/*
 * Deletes one quote template from the prevalent DorlaBexSystem. When none has the given Id, it
 * throws RecordNotFoundException from the Service.Common.Exceptions namespace.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteQuoteTemplateCommand : ICommand
    {
        private IQuoteTemplate obj;

        public DeleteQuoteTemplateCommand(IQuoteTemplate obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            IQuoteTemplate oldObject = theSystem.QuoteTemplates[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Quote template");

            // Remove's result is dropped, and the command returns true once the template was
            // found.
            theSystem.QuoteTemplates.Remove(oldObject);
            return true;
        }

        #endregion
    }
}
