/*
 * Holds a named email template with a subject and body bytes; every setter assigns directly, so
 * nothing is tracked.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class EmailTemplate : DomainObject, IEmailTemplate
    {
        private string _templateName;
        private byte[] _message;
        private String _subject;

        /// <summary>
        /// TemplateName is required but has no length cap, while Subject is both required and
        /// capped at 255 characters.
        /// </summary>
        [Required]
        public String TemplateName
        {
            get { return _templateName; }
            set{_templateName=value;}
        }

        [Required, StringLength(255)]
        public String Subject
        {
            get { return _subject; }
            set{_subject=value;}
        }

        public byte[] Message
        {
            get { return _message; }
            set{_message=value;}
        }

    }
}
