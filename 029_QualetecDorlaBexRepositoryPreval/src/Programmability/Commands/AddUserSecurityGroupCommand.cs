namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    using System;
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
    using Qualetec.Validation;

    /// <summary>
    /// AddUserSecurityGroupCommand
    /// </summary>
    [Serializable]
    public class AddUserSecurityGroupCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddUserSecurityGroupCommand" /> class.
        /// </summary>
        /// <param name="obj">IUserSecurityGroup</param>
        public AddUserSecurityGroupCommand(IUserSecurityGroup obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }
        #region ICommand Implementation

        /// <summary>
        /// Execute method to be implemented by the commands if they need to change the state of the system.
        /// </summary>
        /// <param name="system">Object on which the command needs to perform.</param>
        /// <returns>Object result of the command execution.</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            dorlaBexSystem.UserSecurityGroups.Add(obj);
            return true;
        }

        #endregion

        #region Variables declaration

        /// <summary>
        /// Object Variable (IUserSecurityGroup)
        /// </summary>
        private IUserSecurityGroup obj;

        #endregion
    }
}
