/*
 * Prevalence command that deletes a work order template by Id, throwing the service-common
 * RecordNotFoundException when it is missing.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteWorkOrderTemplateCommand:ICommand
    {
        /// <summary>
        /// Only its Id is read during Execute.
        /// </summary>
        private IWorkOrderTemplate obj;
        public DeleteWorkOrderTemplateCommand(IWorkOrderTemplate obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            var woTemplate = theSystem.WorkOrderTemplates[obj.Id];
            
            if (woTemplate == null)
            {
                throw new RecordNotFoundException("Work order template");
            }

            // Remove's own result is ignored and true is returned, so the result does not show
            // what Remove reported.
            theSystem.WorkOrderTemplates.Remove(woTemplate);
            return true;
        }
    }
}
