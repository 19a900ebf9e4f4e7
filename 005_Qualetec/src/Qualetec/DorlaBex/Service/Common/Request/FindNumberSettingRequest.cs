/*
 * Serializable request that carries an array of string keys naming the number settings wanted.
 */
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class FindNumberSettingRequest : RequestBase 
    {
        [DataMember]
        public string[] Keys { get; set; }
    }
}
