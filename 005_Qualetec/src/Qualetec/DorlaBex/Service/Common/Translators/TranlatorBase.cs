/*
 * Data contracts for translation requests: TranslatorInfo carries a translator type as an int, the
 * object and login employee ids, and extra string parameters, while KeyValue is a serializable
 * generic pair.
 */
using System;
using Qualetec.DorlaBex.Service.Common.DTO;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Translators
{
    [DataContract]
    public class TranslatorInfo : DataTransferObject
    {
        [DataMember]
        public int TranslatorType { get; set; }

        [DataMember]
        public Guid ObjectId { get; set; }

        [DataMember]
        public Guid LoginEmployeeId { get; set; }

        [DataMember]
        public KeyValue<string, string>[] Params { get; set; }
    }

    [DataContract]
    public class KeyValue<K,V>{

        public KeyValue()
        { }

        public KeyValue(K key, V value)
        {
            this.Key = key;
            this.Value = value;
        }

        [DataMember]
        public K Key { get; set; }

        [DataMember]
        public V Value { get; set; }
    }
}
