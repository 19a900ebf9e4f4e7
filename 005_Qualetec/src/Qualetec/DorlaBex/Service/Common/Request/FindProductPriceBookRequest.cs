/*
 * Serializable request that carries an array of product ids for a price book lookup.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindProductPriceBookRequest:RequestBase 
    {
        [DataMember] 
        public System.Guid[] ProductIds { get; set; }
    }
}
