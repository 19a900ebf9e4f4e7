/*
 * Identifies a note and its owner; it implements the command-info interface directly instead of
 * inheriting the shared base class.
 */
using System;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class NoteCommandInfo : Qualetec.Windows.CommandInfos.ICommandInfo
    {
        #region Declarations
        public Guid UniqueId { get; set; }
        public Guid OwnerId { get; set; } 
        #endregion
    }
}
