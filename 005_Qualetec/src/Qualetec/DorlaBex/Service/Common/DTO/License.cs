/*
 * Serializable license record made of plain auto-properties, none of which raises change
 * notification. CreateNew assigns only a new Guid Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class License : DataTransferObject, ILicense
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public int LicenseType { get; set; }
        [DataMember]
        public int NumberOfUnit { get; set; }
        [DataMember]
        public DateTime ExpiryDate { get; set; }
        /// <summary>
        /// Required marks LicenseKey for validators. CreateNew leaves it null, so a new License
        /// fails that rule until a key is assigned.
        /// </summary>
        [DataMember]
        [Required]
        public string LicenseKey { get; set; }
        [DataMember]
        public bool SuppotOlderPlatform { get; set; }

        public static License CreateNew()
        {
            return new License()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
