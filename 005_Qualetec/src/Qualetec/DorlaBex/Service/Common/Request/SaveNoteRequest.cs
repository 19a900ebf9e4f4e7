/*
 * Request that carries a single Note to be saved, in addition to the RequestBase fields.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class SaveNoteRequest : RequestBase
    {
        [DataMember]
        public Note Note { get; set; }
    }
}
