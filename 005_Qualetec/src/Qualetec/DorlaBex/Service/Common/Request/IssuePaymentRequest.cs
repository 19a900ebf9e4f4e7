using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    /// <summary>
    /// Use this payment to issue payment for credit amount
    /// </summary>
    [DataContract] 
    public class IssuePaymentRequest : RequestBase 
    {
        [DataMember] 
        public Payment Payment { get; set; }
        [DataMember] 
        public Guid CreditInvoiceId { get; set; }
    }
}
