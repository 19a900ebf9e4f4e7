/*
 * Carries a single Blob to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateBlobRequest : RequestBase
    {
        [DataMember]
        public Blob Blob { get; set; }
    }
}
