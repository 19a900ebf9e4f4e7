/*
 * Prevalence command that adds an IQuoteTemplate to QuoteTemplates unless a stored template
 * already carries the same QuoteNumber, which raises DuplicateRecordException.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddQuoteTemplateCommand : ICommand
    {
        private IQuoteTemplate obj;

        public AddQuoteTemplateCommand(IQuoteTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Duplicates are found by QuoteNumber through Equals, not by Id, so a fresh Id does
            // not let in a template whose QuoteNumber is already used.
            if (theSystem.QuoteTemplates.Any(f => f.QuoteNumber.Equals(obj.QuoteNumber)))
                throw new DuplicateRecordException("Quote template");

            theSystem.QuoteTemplates.Add(obj);
            return true;
        }

        #endregion
    }
}
