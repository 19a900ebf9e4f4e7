/*
 * Holds up to ten custom field values under the JSON keys "1" through "10", with each numbered
 * slot mapped to its own property.
 */
using System.Runtime.Serialization;

namespace BribeRo.Models.Lists
{
    [DataContract]
    public class CustomFieldSet
    {
        /// <summary>
        /// The keys are bare digits, so Field1 reads key "1" and Field10 reads key "10"; a key
        /// outside 1 to 10 has no property here. Unlike the dictionaries used for recipient custom
        /// fields, the slots are fixed.
        /// </summary>
        [DataMember(Name = "1")]
        public string Field1 { get; set; }

        [DataMember(Name = "2")]
        public string Field2 { get; set; }

        [DataMember(Name = "3")]
        public string Field3 { get; set; }

        [DataMember(Name = "4")]
        public string Field4 { get; set; }

        [DataMember(Name = "5")]
        public string Field5 { get; set; }

        [DataMember(Name = "6")]
        public string Field6 { get; set; }

        [DataMember(Name = "7")]
        public string Field7 { get; set; }

        [DataMember(Name = "8")]
        public string Field8 { get; set; }

        [DataMember(Name = "9")]
        public string Field9 { get; set; }

        [DataMember(Name = "10")]
        public string Field10 { get; set; }

    }
}
