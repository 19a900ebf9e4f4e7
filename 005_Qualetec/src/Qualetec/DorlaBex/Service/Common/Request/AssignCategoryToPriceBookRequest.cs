/*
 * Pairs a single category id with the ids of every price book it is to be assigned to.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class AssignCategoryToPriceBookRequest : RequestBase
    {

        [DataMember]
        public Guid CategoryId { get; set; }

        [DataMember]
        public Guid[] PriceBookIds { get; set; }
    }
}
