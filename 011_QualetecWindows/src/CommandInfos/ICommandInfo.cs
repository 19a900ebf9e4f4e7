/*
 * Gives command information a settable Guid identity, which window manager methods accept.
 */
using System;

namespace Qualetec.Windows.CommandInfos
{
    public interface ICommandInfo
    {
        System.Guid UniqueId { get; set; }
    }
}
