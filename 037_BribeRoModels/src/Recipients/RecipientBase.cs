/*
 * Common recipient fields: id, first and last name, and the msisdn number as text.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Recipients
{
    [DataContract]
    public class RecipientBase : ResponseBase
    {
        /// <summary>
        /// Id is nullable, so a recipient can be represented with no id at all, unlike the int ids
        /// elsewhere.
        /// </summary>
        [DataMember(Name = "id")]
        public int? Id { get; set; }

        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "msisdn")]
        public string Msisdn { get; set; }        
    }
}
