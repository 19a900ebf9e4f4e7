/*
 * Prevalence command that deletes a work order by Id; a null lookup raises
 * RecordNotFoundException, otherwise the collection's Remove result is returned.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteWorkOrderCommand : ICommand
    {
        private IWorkOrder obj;
        public DeleteWorkOrderCommand(IWorkOrder obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            // The system argument must be the prevalent system type; anything else turns into a
            // NullReferenceException on the lookup below.
            var theSystem = (system as DorlaBexSystem);
            var wo = theSystem.WorkOrders[obj.Id];

            if (wo == null)
            {
                throw new RecordNotFoundException("WorkOrder");
            }
            
            return theSystem.WorkOrders.Remove(wo);
        }
    }
}
