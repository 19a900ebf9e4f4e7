/*
 * Describes one account transaction: its id, description, amount and balance standing, and when it
 * was created. It also names the related message with that message's status, cost and revenue, and
 * inherits the error field from ResponseBase.
 */
using System; 
using System.Runtime.Serialization;
using BribeRo.Models;


namespace BribeRo.Mode
{
    [DataContract]
    public class Transaction : ResponseBase
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "amount")]
        public float Amount { get; set; }

        [DataMember(Name = "balance_standing")]
        public string BalanceStanding { get; set; }

        /// <summary>
        /// CreatedDate is a non-nullable DateTime, so if it is left unset it stays
        /// DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "created")]
        public DateTime CreatedDate { get; set; }

        [DataMember(Name = "message_id")]
        public int MessageId { get; set; }

        [DataMember(Name = "message_status")]
        public string MessageStatus { get; set; }

        [DataMember(Name = "message_cost")]
        public float MessageCost { get; set; }

        [DataMember(Name = "message_revenue")]
        public float MessageRevenue { get; set; }

        
    }
}
