/*
 * One page of transactions: transactions_total counts them all, transactions holds this page's
 * Transaction entries from the Mode namespace, and page gives the paging details.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace BribeRo.Models.Transactions
{
    [DataContract]
    public class TransactionsPagedList : ResponseBase
    {
        [DataMember(Name = "transactions_total")]
        public int TransactionsTotal { get; set; }

        [DataMember(Name = "transactions")]
        public List<Mode.Transaction> Transactions { get; set; }

        [DataMember(Name = "page")]
        public PageModel Page { get; set; }
    }
}
