/*
 * Holds an account balance reply: the amount under balance and its currency text under currency.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Account
{
    public class BalanceResponse : ResponseBase
    {
        [DataMember(Name = "balance")]
        public float Balance { get; set; }

        [DataMember(Name = "currency")]
        public string Currency { get; set; }
    }
}
