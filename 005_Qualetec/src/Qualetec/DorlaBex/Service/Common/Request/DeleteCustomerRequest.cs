/*
 * Names, by id alone, the customer to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteCustomerRequest : RequestBase
    {
        [DataMember]
        public Guid CustomerId { get; set; }
    }
}
