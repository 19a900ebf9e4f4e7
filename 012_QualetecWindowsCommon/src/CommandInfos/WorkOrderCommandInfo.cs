/*
 * Carries optional start values for a work order command: customer, vehicle, work order date, and
 * whether the customer may be edited; each is nullable so it can be left out.
 */
#region Using Directives

using System;
using Qualetec.Windows.CommandInfos;

#endregion

namespace Qualetec.Windows.Common.CommandInfos
{
    public class WorkOrderCommandInfo : CommandInfo
    {
        #region Declarations

        public Guid? CustomerId { get; set; }
        public Guid? VehicleId { get; set; }
        public bool? AllowEditCustomer { get; set; }
        public DateTime? WorkOrderDate { get; set; }
        
        #endregion
    }
}
