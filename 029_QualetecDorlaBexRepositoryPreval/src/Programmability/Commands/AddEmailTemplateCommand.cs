/*
 * Command that adds an email template to DorlaBexSystem.EmailTemplates, with no validation, unless
 * the template name is taken. On success, Execute returns true.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddEmailTemplateCommand : ICommand
    {
        private IEmailTemplate obj;

        public AddEmailTemplateCommand(IEmailTemplate obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            
            // string.Equals without a comparison argument is ordinal and case-sensitive, so
            // "Welcome" and "welcome" can both be stored, unlike the case-insensitive checks in
            // other commands.
            if ((system as DorlaBexSystem).EmailTemplates.FirstOrDefault(f => f.TemplateName.Equals(obj.TemplateName))!= null )
            {
                throw new DuplicateRecordException("Email template");
            }
            
            s.EmailTemplates.Add(obj);
            return true;
        }

        #endregion
    }
}
