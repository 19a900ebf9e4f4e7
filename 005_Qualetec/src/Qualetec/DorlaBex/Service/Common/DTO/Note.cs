/*
 * Serializable note carrying an OwnerId, a subject, an optional entry date and a description held
 * as bytes. Subject, DateEntered and Description notify only when their values change, and
 * CreateNew assigns just a new Guid Id.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class Note : DataTransferObject, INote
    {
        byte[] _description;
        string _subject;
        DateTime? _dateEntered;

        /// <summary>
        /// Required on a non-nullable Guid can never fail, since the value can't be null, and
        /// Guid.Empty passes it.
        /// </summary>
        [DataMember]
        [Required]
        public Guid OwnerId { get; set; }

        [DataMember]
        [StringLength(255)]
        public string Subject
        {
            get { return _subject; }
            set
            {
                if (_subject != value)
                {
                    _subject = value;
                    NotifyPropertyChanged("Subject");
                }
            }
        }

        [DataMember]
        public DateTime? DateEntered
        {
            get { return _dateEntered; }
            set
            {
                if (_dateEntered != value)
                {
                    _dateEntered = value;
                    NotifyPropertyChanged("DateEntered");
                }
            }
        }

        [DataMember]
        public byte[] Description
        {
            get { return _description; }
            set
            {
                // byte[] != compares references, not contents. A new array with identical bytes
                // still notifies, while editing the current array in place raises nothing.
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public static Note CreateNew()
        {
            // Only Id is set, so OwnerId starts as Guid.Empty and DateEntered as null.
            return new Note()
                {
                    Id = Guid.NewGuid()
                };
        }
    }
}
