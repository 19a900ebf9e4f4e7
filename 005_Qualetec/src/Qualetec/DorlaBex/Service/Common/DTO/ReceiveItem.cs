/*
 * Adds one decimal Amount data member, serialized through the data contract and assigned without
 * change notification.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class ReceiveItem : DataTransferObject
    {

        [DataMember]
        public decimal Amount { get; set; }
    }
}
