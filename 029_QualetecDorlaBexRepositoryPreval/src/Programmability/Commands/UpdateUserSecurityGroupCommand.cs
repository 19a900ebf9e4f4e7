/*
 * Updates a stored user security group as a prevalence command. The group is validated at
 * construction. Execute resolves the stored group by Id, throws RecordNotFoundException when the
 * lookup gives null, and otherwise hands both objects to Helper.Convert. No duplicate check is
 * made.
 */
namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    #region NameSpaces

    using System;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Service.Common;
    using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

    #endregion

    [Serializable]
    public class UpdateUserSecurityGroupCommand : Bamboo.Prevalence.ICommand
    {
        #region FIELDS

        private IUserSecurityGroup userSecurityGroup;

        #endregion

        #region CONSTRUCTOR

        public UpdateUserSecurityGroupCommand(IUserSecurityGroup userSecurityGroup)
        {
            // Runs on the caller's side when the command is created, before it reaches the
            // prevalence engine.
            ValidationHelper.EnsureFieldValid(userSecurityGroup);
            this.userSecurityGroup = userSecurityGroup;
        }
            
        #endregion

        #region METHOD

        object ICommand.Execute(object system)
        {
            // The cast assumes the prevalent system is a DorlaBexSystem; any other object leaves
            // theSystem null.
            var theSystem = system as DorlaBexSystem;

            IUserSecurityGroup exist = theSystem.UserSecurityGroups[userSecurityGroup.Id];
            if (exist == null)
            {
                throw new RecordNotFoundException("User security group not found.");
            }

            // The incoming group is the first argument and the stored one the second; it returns
            // true only after Convert completes.
            Helper.Convert<IUserSecurityGroup, IUserSecurityGroup>(userSecurityGroup, exist);

            return true;
        }
        #endregion
    }
}
