/*
 * Holds a named SMS template whose message body is a byte array rather than a string. Only
 * TemplateName is required, and the array reference is stored and returned as given.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class SmsTemplate : DomainObject, ISMSTemplate
    {
        private string _templateName;
        private byte[] _message;

        [Required]
        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }


        public byte[] Message
        {
            get { return _message; }
            set { _message = value; }
        }
    }
}
