/*
 * Applies an edited SMS template to the stored one, keeping template names unique among SMS
 * templates.
 */
using System;
using System.Linq;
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
    public class UpdateSmsTemplateCommand : ICommand
    {
        private ISMSTemplate obj;
        public UpdateSmsTemplateCommand(ISMSTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;
            ISMSTemplate item = theSystem.SmsTemplates[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("Sms template");

            // Runs after the not-found check. Names compare with Equals, so their case matters if
            // TemplateName is a string, and the template's own Id is excluded, so saving it with
            // its name unchanged passes.
            if (theSystem.SmsTemplates.Any(f => f.TemplateName.Equals(obj.TemplateName) && !f.Id.Equals(obj.Id)))
                throw new DuplicateRecordException("Sms template");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
