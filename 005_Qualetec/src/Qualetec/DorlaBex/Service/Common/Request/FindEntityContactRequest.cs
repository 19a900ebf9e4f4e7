using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindEntityContactRequest:RequestBase 
    {
        /// <summary>
        /// so that we will filter any contacts by the given entity
        /// </summary>
        [DataMember]
        public System.Guid EntityId { get; set; }
        /// <summary>
        /// so that our request will also search with a given contact id
        /// </summary>
        [DataMember]
        public System.Guid ContactId { get; set; }
    }
}
