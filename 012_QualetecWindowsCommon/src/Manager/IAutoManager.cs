using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Common.Manager
{
    /// <summary>
    /// Defines the delegate that wraps the service method.
    /// </summary>
    /// <typeparam name="TRequest">The type of the request.</typeparam>
    /// <param name="serviceMethod">The service method.</param>
    public delegate void ExecuteService<TRequest>(TRequest serviceMethod);

    /// <summary>
    /// Defines the interface for the auto manager.
    /// </summary>
    public interface IAutoManager : Qualetec.Windows.Interfaces.IWindowManager
    {
        #region Interface Methods

        /// <summary>
        /// Executes the specified command.
        /// </summary>
        /// <param name="command">The command to Execute</param>
        /// <param name="function">The function to encapsulate.</param>
        void Execute(
            AutoCommand command,
            ExecuteService<Agent> function);

        /// <summary>
        /// Determines whether the specified id is currently running.
        /// </summary>
        /// <param name="id">To lookup if the entity is being acted on.</param>
        /// <returns>
        /// 	<c>true</c> if the specified id is currently running; otherwise, <c>false</c>.
        /// </returns>
        bool IsCurrentlyRunning(
            Guid id);
        
        #endregion
    }
}
