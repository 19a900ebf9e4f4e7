/*
 * Paged serializable request that names SMS templates by Guid id or by name text, with a Paging
 * member for IPagingRequest.
 */
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindSmsTemplateRequest : RequestBase ,IPagingRequest
    {
        [DataMember]
        public System.Guid TemplateId { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public Paging Paging 
        {
            get ; set ;
        }
    }
}
