/*
 * Command that validates a security group privilege when it is built and adds it to
 * DorlaBexSystem.SecurityGroupPrevileges on Execute. The class is internal, so only code in this
 * assembly can create it. On success, Execute returns true.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    internal class AddGroupPrivilegeCommand : ICommand
    {
        private ISecurityGroupPrevilege obj;

        public AddGroupPrivilegeCommand(ISecurityGroupPrevilege obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;

            // The duplicate test relies on the collection's Contains rather than comparing
            // specific fields.
            if ((system as DorlaBexSystem).SecurityGroupPrevileges.Contains(obj))
            {
                // The full message text is passed to DuplicateRecordException, whereas sibling
                // commands pass only an entity name.
                throw new DuplicateRecordException("Duplicate privilege not allowed");
            }
            
            s.SecurityGroupPrevileges.Add(obj);
            return true;
        }

        #endregion
    }
}
