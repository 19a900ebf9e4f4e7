/*
 * Deletes one security group privilege from the DorlaBexSystem held by Bamboo.Prevalence. It finds
 * the stored record by the Id of the object it was given, and throws RecordNotFoundException when
 * the lookup yields null.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
		/// <summary>
		/// Without an access modifier this class is internal, so only code inside its own assembly
		/// can see it.
		/// </summary>
		[Serializable]
		class DeleteGroupPrivilegeCommand : ICommand
    {
        private ISecurityGroupPrevilege obj;

        public DeleteGroupPrivilegeCommand(ISecurityGroupPrevilege obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            ISecurityGroupPrevilege oldObject = theSystem.SecurityGroupPrevileges[obj.Id];

            if (oldObject == null)
                throw new RecordNotFoundException("GroupPrivilege not found");

            return theSystem.SecurityGroupPrevileges.Remove(oldObject);
        }

        #endregion
    }
}
