/*
 * Shared list fields: id, name, and the creation date under created_at, plus the error inherited
 * from ResponseBase.
 */
using System;
using System.Runtime.Serialization;

namespace BribeRo.Models.Lists
{
    public class ListResponseBase : ResponseBase
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "created_at")]
        public DateTime Created { get; set; }
    }
}
