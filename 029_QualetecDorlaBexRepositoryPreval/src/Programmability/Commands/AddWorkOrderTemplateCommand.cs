 /*
  * Adds a work order template to the system state as a serializable prevalence command, rejecting
  * one whose WorkOrderNumber is already used by a stored template.
  */
 using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddWorkOrderTemplateCommand : ICommand
    {

        public AddWorkOrderTemplateCommand(IWorkOrderTemplate obj)
        {
            // Validation runs at construction, before execution.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            // Uniqueness is by WorkOrderNumber, compared with plain Equals and checked only among
            // templates, not against actual work orders.
            if ((system as DorlaBexSystem).WorkOrderTemplates.Any(f => f.WorkOrderNumber.Equals(obj.WorkOrderNumber)))
            {
                throw new DuplicateRecordException("Work order template");
            }
           
            dorlaBexSystem.WorkOrderTemplates.Add(obj);
            return true;
        }
        IWorkOrderTemplate obj;


    }
}
