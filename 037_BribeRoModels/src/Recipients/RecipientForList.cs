/*
 * A recipient as shown among a list's members, with its creation date and status text added.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Recipients
{
    [DataContract]
    public class RecipientForList : RecipientBase
    {
        [DataMember(Name = "created_at")]
        public DateTime CreatedAt { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

    }
}
