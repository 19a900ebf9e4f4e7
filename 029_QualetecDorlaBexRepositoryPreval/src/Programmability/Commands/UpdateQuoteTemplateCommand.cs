/*
 * Applies an edited quote template to the stored one, keeping QuoteNumber unique among templates.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{


    [System.Serializable]
    public class UpdateQuoteTemplateCommand : ICommand
    {
        private IQuoteTemplate obj;
        public UpdateQuoteTemplateCommand(IQuoteTemplate obj)
        {
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;
            IQuoteTemplate item = theSystem.QuoteTemplates[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Quote template");

            // The not-found check comes first here, so an unknown Id raises
            // RecordNotFoundException even if the number clashes. The template's own Id is
            // excluded, so saving it with its number unchanged passes.
            if (theSystem.QuoteTemplates.Any(f => f.QuoteNumber.Equals(obj.QuoteNumber) && !f.Id.Equals(obj.Id)))
                throw new DuplicateRecordException("Quote template");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
