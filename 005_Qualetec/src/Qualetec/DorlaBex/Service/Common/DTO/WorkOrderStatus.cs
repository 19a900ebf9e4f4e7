/*
 * Serializable status card for a work order: customer, number, registration, numeric status and a
 * picture as raw bytes.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class WorkOrderStatus : DataTransferObject
    {
        [DataMember]
        public string CustomerName
        {
            get; set;
        }
        [DataMember]
        public string WorkOrderNumber
        {
            get; set;
        }
        [DataMember]
        public string RegistrationNo
        {
            get; set;
        }
        [DataMember]
        public int StatusId
        {
            get; set;
        }

        /// <summary>
        /// Picture is a public field, not a property, and DataContractSerializer still serializes
        /// it.
        /// </summary>
        [DataMember]
        public byte[] Picture;
    }
}
