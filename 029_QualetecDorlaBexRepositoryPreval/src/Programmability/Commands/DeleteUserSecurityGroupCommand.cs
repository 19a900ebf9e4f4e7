/*
 * Prevalence command that deletes a user security group by Id. It uses the service-common
 * RecordNotFoundException when no group is found and returns the collection's Remove result
 * otherwise.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteUserSecurityGroupCommand:ICommand
    {
        private IUserSecurityGroup obj;
        public DeleteUserSecurityGroupCommand(IUserSecurityGroup obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            // Matching is by Id alone; the captured object's other properties are ignored.
            var userSecurityGroup = theSystem.UserSecurityGroups[obj.Id];

            if (userSecurityGroup==null)
            {
                throw new RecordNotFoundException("User security group not found.");
            }

            return theSystem.UserSecurityGroups.Remove(userSecurityGroup);
        }
    }
}
