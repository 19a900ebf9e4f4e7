/*
 * One entry of a custom list. It is tied to its list type by CustomListTypeId and carries its own
 * int CustomListId alongside the Id inherited from the base class.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class CustomList : DataTransferObject, ICustomList
    {
        [DataMember]
        public int CustomListId { get; set; }
        [DataMember]
        public int CustomListTypeId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsSystem { get; set; }
    }
}
