/*
 * Customer query combining identity filters (a single id, an id array, code, status, partial and
 * exact name, account reference), date filtering through IDateRequest, nullable email flags, a
 * last-synced date and Paging. The constructor is the only logic here: it turns IncludeInActive on
 * for requests built in code.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindCustomerRequest : RequestBase, IDateRequest, IPagingRequest
    {
        public FindCustomerRequest()
        {
            // DataContractSerializer does not run constructors when deserializing, so a received
            // request takes IncludeInActive from the value sent, or false if that member is
            // absent.
            IncludeInActive=true;
        }

        [DataMember]
        public Guid CustomerId { get; set; }

        [DataMember]
        public Guid[] CustomerIds { get; set; }

        [DataMember]
        public string CustomerCode { get; set; }

        [DataMember]
        public int CustomerStatus { get; set; }

        [DataMember]
        public string CustomerName { get; set; }


        [DataMember]
        public string ExactCustomerName { get; set; } 
        
        
        [DataMember]
        public bool IncludeInActive { get; set; }

        [DataMember]
        public String AccountReference { get; set; }

        [DataMember]
        public Nullable<int> FilterDateType { get; set; }

        [DataMember]
        public Nullable<int> DatePeriod { get; set; }

        [DataMember]
        public Nullable<DateTime> StartDate { get; set; }

        [DataMember]
        public Nullable<DateTime> EndDate { get; set; }

        [DataMember]
        public Nullable<DateTime> LastSyncedDate { get; set; }

        [DataMember]
        public Nullable<Boolean> OnlyHasEmail { get; set; }

        [DataMember]
        public Nullable<Boolean> OnlyAllowEmail { get; set; }

        [DataMember]
        public Paging Paging { get; set; }
    }
}
