using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// AddWorkOrderCommand
    /// </summary>
    [Serializable]
    public class AddWorkOrderCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddWorkOrderCommand" /> class.
        /// </summary>
        /// <param name="obj">IWorkOrder</param>
        public AddWorkOrderCommand(IWorkOrder obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system">Object DorlaBexSystem</param>
        /// <returns>Object</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            if ((system as DorlaBexSystem).WorkOrders.Any(wo => wo.WorkOrderNumber.Equals(obj.WorkOrderNumber)))
            {
                throw new DuplicateRecordException("WorkOrderNumber");
            }

            dorlaBexSystem.WorkOrders.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (IWorkOrder)
        /// </summary>
        private IWorkOrder obj;
    }
}
