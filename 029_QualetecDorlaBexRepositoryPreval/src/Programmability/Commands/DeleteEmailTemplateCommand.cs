using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteEmailTemplateCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEmailTemplateCommand" /> class.
        /// </summary>
        /// <param name="obj">IEmailTemplate</param>
        public DeleteEmailTemplateCommand(IEmailTemplate obj)
        {

            this.obj = obj;
        }

        /// <summary>
        /// Execute method to be implemented by the commands if they need to change the state of the system.
        /// </summary>
        /// <param name="system">Object on which the command needs to perform.</param>
        /// <returns>Object result of the command execution.</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            IEmailTemplate obj = dorlaBexSystem.EmailTemplates[this.obj.Id];
            if (obj == null)
            {
                throw new RecordNotFoundException("Email template");
            }
            else
            {
                dorlaBexSystem.EmailTemplates.Remove(obj);
                return true;
            }
        }

        /// <summary>
        /// Object Variable (IEmailTemplate)
        /// </summary>
        private IEmailTemplate obj;

    }
}
