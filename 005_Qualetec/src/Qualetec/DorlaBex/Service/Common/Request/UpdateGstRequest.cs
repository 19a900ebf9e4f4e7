/*
 * Carries an array of GstCode objects to update.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class UpdateGstRequest : RequestBase
    {
        [DataMember]
        public GstCode[] Gsts { get; set; }
    }
}
