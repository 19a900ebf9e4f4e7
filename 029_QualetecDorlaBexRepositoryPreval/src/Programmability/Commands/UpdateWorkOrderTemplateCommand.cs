/*
 * Updates a stored work order template as a prevalence command. Execute requires that the template
 * Id exists. It then rejects a work order number already carried by another template, and after
 * both checks passes the incoming and stored templates to Helper.Convert. The argument is not
 * validated at construction.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

    using System;
    using System.Linq;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Exceptions;

    #endregion

    [Serializable]
    public class UpdateWorkOrderTemplateCommand : ICommand
    {
        private IWorkOrderTemplate workOrderTemplate;
        public UpdateWorkOrderTemplateCommand(IWorkOrderTemplate workOrderTemplate)
        {
            this.workOrderTemplate = workOrderTemplate;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // The existence check runs first, so an unknown Id is reported as not found before any
            // duplicate check.
            IWorkOrderTemplate exist = theSystem.WorkOrderTemplates[workOrderTemplate.Id];
            if (exist == null)
            {
                throw new RecordNotFoundException("Work order template");
            }

            // The numbers are compared with Equals and no comparer, unlike the case-insensitive
            // name checks in the vehicle commands. The template's own Id is excluded, so resaving
            // it unchanged passes.
            if (theSystem.WorkOrderTemplates.Any(f => f.WorkOrderNumber.Equals(workOrderTemplate.WorkOrderNumber) && !f.Id.Equals(workOrderTemplate.Id)))
            {
                throw new DuplicateRecordException("Work order template");
            }

            Helper.Convert<IWorkOrderTemplate, IWorkOrderTemplate>(workOrderTemplate, exist);

            return true;
        }
    }
}
