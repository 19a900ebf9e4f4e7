/*
 * Implements ICommandInfo with a single settable Guid identifier, UniqueId.
 */
using System;

namespace Qualetec.Windows.CommandInfos
{
    public class CommandInfo
        : ICommandInfo
    {
        #region Implementation of ICommandInfo

        public Guid UniqueId { get; set; }

        #endregion
    }
}
