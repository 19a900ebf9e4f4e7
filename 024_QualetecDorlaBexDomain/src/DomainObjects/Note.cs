/*
 * Serializable note tied to an owner id, with an optional entry date, a subject of up to 255
 * characters and a body held as a byte array.
 */
using System;
using Qualetec.DorlaBex.Model;
using System.ComponentModel.DataAnnotations;

namespace Qualetec.DorlaBex.Domain.DomainObjects
{
    [Serializable]
    public class Note : DomainObject, INote
    {
        private Guid _ownerId;
        [NonSerialized]
        private string _description;

        /// <summary>
        /// Backs the Description property, which exposes the body as bytes.
        /// </summary>
        private byte[] _descriptions;
        private string _subject;
        private DateTime? _dateEntered;

        [Required]
        public Guid OwnerId
        {
            get
            {
                return _ownerId;
            }
            set
            {
                _ownerId = value;
            }
        }

        public DateTime? DateEntered
        {
            get
            {
                return _dateEntered;
            }
            set
            {
                _dateEntered = value;
            }
        }

        [StringLength(255)]
        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                _subject = value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that changes its elements
        /// changes this note's body.
        /// </summary>
        public byte[] Description
        {
            get
            {
                return _descriptions;
            }
            set
            {
                _descriptions = value;
            }
        }
    }
}
