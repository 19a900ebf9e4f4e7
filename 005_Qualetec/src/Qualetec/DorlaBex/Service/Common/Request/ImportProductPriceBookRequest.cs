/*
 * Carries a price book product array for one supplier id, with a Partial flag and an
 * UpdateBeforeImport flag.
 */
using System;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class ImportProductPriceBookRequest : RequestBase
    {
        [DataMember]
        public ProductPriceBook[] Products { get; set; }
        [DataMember] 
        public Guid SupplierId { get; set; }
        /// <summary>
        /// Partial and UpdateBeforeImport are plain bools with no constructor default, so both
        /// start false.
        /// </summary>
        [DataMember]
        public bool Partial { get; set; }
        [DataMember]
        public bool UpdateBeforeImport { get; set; }
    }
}
