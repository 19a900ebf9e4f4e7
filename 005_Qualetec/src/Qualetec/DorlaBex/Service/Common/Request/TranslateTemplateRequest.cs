/*
 * Pairs a TranslatorInfo with the template string to be translated.
 */
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Service.Common.Translators;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    [DataContract]
    public class TranslateTemplateRequest : RequestBase
    {
        [DataMember]
        public TranslatorInfo TranslatorInfo { get; set; }
        [DataMember]
        public string Template { get; set; }
    }
}
