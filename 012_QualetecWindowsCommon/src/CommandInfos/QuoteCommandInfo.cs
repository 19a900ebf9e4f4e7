/*
 * Carries optional start values for a quote command: customer, vehicle, and whether the customer
 * may be edited, all nullable.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class QuoteCommandInfo : CommandInfo
    {
        #region Declarations
        public Guid? CustomerId { get; set; }
        public Guid? VehicleId { get; set; }
        public bool? AllowEditCustomer { get; set; } 
        #endregion
    }
}
