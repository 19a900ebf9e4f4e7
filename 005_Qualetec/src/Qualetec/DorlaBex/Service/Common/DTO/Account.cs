/*
 * Carries one account's data across the service boundary as a WCF data contract. It implements
 * IAccount, so it has the same shape as the model. AccountType and GstCode travel as plain
 * integers, and nothing in this class gives them meaning.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Account : DataTransferObject, IAccount
    {
        [DataMember]
        public int AccountType { get; set; }
        [DataMember]
        public string AccountNumberPrefix { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public decimal OpeningBalance { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int GstCode { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
