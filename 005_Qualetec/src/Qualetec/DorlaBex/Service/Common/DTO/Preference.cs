/*
 * Serializable preference definition made only of auto-properties. PreferenceParentId is a
 * nullable Guid, so it can be left null. The text limits apply only when validation runs.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using Qualetec.DorlaBex.Model;
    using global::System.ComponentModel.DataAnnotations;

    [DataContract]
    public class Preference : DataTransferObject, IPreference
    {
        [DataMember]
        public Guid? PreferenceParentId { get; set; }

        [DataMember][StringLength(255)]
        public string Description { get; set; }

        [DataMember][StringLength(100)]
        public string Name { get; set; }

        [DataMember][StringLength(100)]
        public string Title { get; set; }

        [DataMember]
        public int PreferenceType { get; set; }
    }
}
