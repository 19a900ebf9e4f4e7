/*
 * Describes a paged, date-filtered search for supplier summaries by code, name or id set. Its
 * field set is narrower than the one in FindSupplierRequest.
 */
using System;
using System.Runtime.Serialization;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindSupplierSummaryRequest : RequestBase, IPagingRequest, IDateRequest
    {
        public FindSupplierSummaryRequest()
        {
            // Inactive suppliers are included unless this is cleared. As with the other
            // constructor defaults in this set, a deserialized instance does not get this value
            // from the constructor.
            IncludeInActive = true; ;
        }

        [DataMember]
        public string SupplierCode { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public Guid[] SupplierIds { get; set; }
        [DataMember]
        public bool IncludeInActive { get; set; }

        #region IPagingRequest Members
        [DataMember]
        public Paging Paging { get; set; }
        #endregion

        #region IDateRequest Members
        [DataMember]
        public int? FilterDateType { get; set; }
        [DataMember]
        public int? DatePeriod { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        #endregion
    }
}
