/*
 * Carries optional start values for a purchase order command: a supplier id and whether the
 * supplier may be edited; both can be null.
 */
#region Using Directives

using System;
using Qualetec.Windows.CommandInfos;

#endregion

namespace Qualetec.Windows.Common.CommandInfos
{
    public class PurchaseOrderCommandInfo : CommandInfo
    {
        #region Declarations

        public Guid? SupplierId { get; set; }
        public bool? AllowEditSupplier { get; set; }
        
        #endregion
    }
}
