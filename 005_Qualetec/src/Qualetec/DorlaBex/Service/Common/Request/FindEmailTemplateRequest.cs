/*
 * Paged query for email templates, filtering by template id or template name; the Paging member
 * satisfies IPagingRequest.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindEmailTemplateRequest : RequestBase, IPagingRequest
    {

        [DataMember]
        public Guid TemplateId { get; set; }

        [DataMember]
        public string TemplateName { get; set; }

        [DataMember]
        public System.Linq.Dynamic.Paging Paging { get; set; }
    }
}
