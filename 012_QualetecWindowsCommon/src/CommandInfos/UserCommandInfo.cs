/*
 * Extends the base command info with a user type and an optional link GUID.
 */
#region

using System;

#endregion

namespace Qualetec.Windows.Common.CommandInfos
{
    public class UserCommandInfo : Qualetec.Windows.CommandInfos.CommandInfo
    {
        #region Declarations

        public TordeMex.UserType UserType { get; set; }
        public Guid? LinkGuid { get; set; }

        #endregion
    }
}
