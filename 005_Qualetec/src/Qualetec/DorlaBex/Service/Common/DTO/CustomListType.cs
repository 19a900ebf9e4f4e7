/*
 * Names a kind of custom list. CustomList entries point to it through CustomListTypeId.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class CustomListType : DataTransferObject, ICustomListType
    {
        [DataMember]
        public int CustomListTypeId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
