/*
 * Prevalence command that deletes a security group by the Id of the group it captured. It throws
 * RecordNotFoundException when the lookup yields null and returns the collection's Remove result
 * otherwise.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteSecurityGroup : ICommand
    {
        private ISecurityGroup obj;
        public DeleteSecurityGroup(ISecurityGroup obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            // If the system argument is of another type this is null, and the next line throws
            // NullReferenceException.
            var theSystem = (system as DorlaBexSystem);
            var securityGroup = theSystem.SecurityGroups[obj.Id];

            if (securityGroup==null)
            {
                throw new RecordNotFoundException("Role not found");
            }

            return theSystem.SecurityGroups.Remove(securityGroup);
        }
    }
}
