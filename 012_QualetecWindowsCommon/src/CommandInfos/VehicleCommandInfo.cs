/*
 * Command info for a vehicle, carrying the GUID of its owner.
 */
using System;

namespace Qualetec.Windows.Common.CommandInfos
{
	public class VehicleCommandInfo : Windows.CommandInfos.CommandInfo
	{
        #region Declarations
        public Guid OwnerId { get; set; } 
        #endregion
	}
}
