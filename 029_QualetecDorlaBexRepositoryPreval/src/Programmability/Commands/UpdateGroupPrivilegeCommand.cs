/*
 * Updates the security group privilege stored under the supplied object's Id. The object is
 * validated when the command is built, and Execute returns true after Helper.Convert receives the
 * incoming and stored records.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateGroupPrivilegeCommand : ICommand
    {
        private readonly ISecurityGroupPrevilege obj;

        public UpdateGroupPrivilegeCommand(ISecurityGroupPrevilege obj)
        {
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.SecurityGroupPrevileges[obj.Id];

            // The lookup goes through the collection's Id indexer, and a null result stops the
            // command before any change.
            if (objForModify == null)
                throw new RecordNotFoundException("GroupPrivilege not found");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
