/*
 * Names, by id alone, the category to be deleted.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class DeleteCategoryRequest : RequestBase
    {
        [DataMember]
        public Guid CategoryId { get; set; }
    }
}
