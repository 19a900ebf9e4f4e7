/*
 * Carries the values for a payment command: entity, amount, transaction, memo, and whether the
 * entity is the cash-sales one.
 */
using System;
using Qualetec.Windows.CommandInfos;

namespace Qualetec.Windows.Common.CommandInfos
{
    public class PaymentCommandInfo: CommandInfo
    {
        #region Declarations
        public Guid EntityId { get; set; }
        public decimal Amount { get; set; }
        public Guid TransactionId { get; set; }
        public string Memo { get; set; }
        /// <summary>
        /// Left unset, this reads as Invoice, the enum's zero value.
        /// </summary>
        public TransactionType TransactionType { get; set; }
        public bool IsCashSalesEntity { get; set; }
        #endregion
    }
}
