namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    using Bamboo.Prevalence;
    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;
    using System;

    /// <summary>
    /// CreateSessionCommand
    /// </summary>
    [Serializable]
    public class CreateSessionCommand : ICommand
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSessionCommand" /> class.
        /// </summary>
        /// <param name="obj">IApplicationSession</param>
        public CreateSessionCommand(IApplicationSession obj)
        {
            this.obj = obj;
        }

        #endregion

        #region ICommand Implementation

        /// <summary>
        /// Execute Method
        /// </summary>
        /// <param name="system">System type variable</param>
        /// <returns>Returns the execution result</returns>
        public object Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            dorlaBexSystem.ApplicationSessions.Add(this.obj);
            return this.obj;
        }

        #endregion

        #region Variables declaration

        /// <summary>
        /// Object Variable (IApplicationSession)
        /// </summary>
        private IApplicationSession obj;

        #endregion
    }

    /// <summary>
    /// CreateSessionDeleteCommand
    /// </summary>
    [Serializable]
    public class CreateSessionDeleteCommand : ICommand
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateSessionDeleteCommand" /> class.
        /// </summary>
        /// <param name="obj">IApplicationSession</param>
        public CreateSessionDeleteCommand(IApplicationSession obj)
        {
            this.obj = obj;
        }

        #endregion

        #region ICommand Implementation

        /// <summary>
        /// Execute Method
        /// </summary>
        /// <param name="system">System type variable</param>
        /// <returns>Returns the execution result</returns>
        public object Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            IApplicationSession objdel = dorlaBexSystem.ApplicationSessions[this.obj.Id];
            if (objdel != null)
            {
                dorlaBexSystem.ApplicationSessions.Remove(objdel);
            }

            return true;
        }

        #endregion

        #region Variables declaration

        /// <summary>
        /// Object Variable (IApplicationSession)
        /// </summary>
        private IApplicationSession obj;

        #endregion
    }
}
