/*
 * Prevalence command that deletes an SMS template by Id; a null lookup raises the
 * RecordNotFoundException from the service-common exceptions namespace.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteSmsTemplateCommand:ICommand
    {
        private ISMSTemplate obj;
        public DeleteSmsTemplateCommand(ISMSTemplate obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            var sms=theSystem.SmsTemplates[obj.Id];

            if (sms == null)
            {
                throw new RecordNotFoundException("Sms template");
            }

            // The Remove result is discarded, so a completed call returns true whatever Remove
            // reports.
            theSystem.SmsTemplates.Remove(sms);

            return true;
        }
    }
}
