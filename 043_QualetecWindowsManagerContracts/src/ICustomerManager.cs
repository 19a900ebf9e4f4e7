using System;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Manager.Contracts
{
    public interface ICustomerManager : IAutoManager, IWindowManager
    {
        /// <summary>
        /// Opens the select screen and returns the chosen customer's id, or null.
        /// </summary>
        Nullable<Guid> Select(SelectCommand<Nullable<Guid>> command);
    }
}
