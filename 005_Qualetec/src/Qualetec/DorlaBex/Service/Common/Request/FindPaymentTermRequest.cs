/*
 * Serializable request that names one payment term by its Guid Id.
 */
using System.Runtime.Serialization;
namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindPaymentTermRequest:RequestBase 
    {
        [DataMember]
        public System.Guid Id { get; set; }
    }
}
