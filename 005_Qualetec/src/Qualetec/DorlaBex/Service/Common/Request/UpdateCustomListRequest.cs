/*
 * Carries a single CustomList to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateCustomListRequest : RequestBase
    {
        [DataMember]
        public CustomList CustomList { get; set; }
    }
}
