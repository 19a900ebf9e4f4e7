/*
 * Paged, date-filtered query for document summaries that carries only the IDateRequest members and
 * Paging.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindDocumentSummaryRequest : RequestBase, IDateRequest, IPagingRequest 
    {

        /// <summary>
        /// With no Order set on DataMember, the serializer emits members in alphabetical order, so
        /// this declaration order does not change the wire format.
        /// </summary>
        [DataMember]
        public Nullable<int> DatePeriod { get; set; }

        [DataMember]
        public Nullable<DateTime> EndDate { get; set; }

        [DataMember]
        public Nullable<int> FilterDateType { get; set; }

        [DataMember]
        public Nullable<DateTime> StartDate { get; set; }

        [DataMember]
        public Paging Paging { get; set; }
    }
}
