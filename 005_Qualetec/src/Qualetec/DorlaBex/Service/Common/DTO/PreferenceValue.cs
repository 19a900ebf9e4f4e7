/*
 * Pairs a preference id with a value typed as object, so the serializer must be able to resolve
 * the value's runtime type in both directions.
 */
namespace Qualetec.DorlaBex.Service.Common.DTO
{
    using System;
    using global::System.Runtime.Serialization;
    using global::Qualetec.DorlaBex.Model;
    using global::System.ComponentModel.DataAnnotations;

    [DataContract]
    public class PreferenceValue : DataTransferObject, IPreferenceValue
    {
        [DataMember][StringLength(255)]
        public string PreferenceDescription { get; set; }

        [DataMember]
        public Guid PreferenceId { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
