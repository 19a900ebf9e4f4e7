/*
 * Applies an edited quote to the stored quote with the same Id through Helper.Convert and returns
 * true.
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
    public class UpdateQuoteCommand : ICommand
    {
        private IQuote obj;
        public UpdateQuoteCommand(IQuote obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            // The quote is found by Id alone; there is no uniqueness check on any other field.
            IQuote item = (system as DorlaBexSystem).Quotes[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Quote");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
