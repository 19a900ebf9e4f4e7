/*
 * Carries the settings for a line item command: an action id, the item's type and subtype, and an
 * optional default supplier, AdjuscentRecordId and default pricing level, each of which can be
 * left null.
 */
#region Using Directives

using System;

#endregion

namespace Qualetec.Windows.Common.CommandInfos
{
    public class LineItemCommandInfo : Qualetec.Windows.CommandInfos.CommandInfo
    {
        #region Declarations

        public Guid ActionId { get; set; }
        public TordeMex.LineItemType LineItemType { get; set; }
        public TordeMex.LineItemSubType LineItemSubType { get; set; }
        public Guid? DefaultSupplierId { set; get; }
        public Guid? AdjuscentRecordId { get; set; }
        public int? DefaultPricingLevel { get; set; }

        #endregion
    }
}
