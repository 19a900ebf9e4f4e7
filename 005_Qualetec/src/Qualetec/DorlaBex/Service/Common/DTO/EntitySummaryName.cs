/*
 * Defines EntitySummaryName, a flat serializable row holding a description and contact strings for
 * an item identified by ParentId. Description, Phone, Mobile and Email call NotifyPropertyChanged
 * only when their value actually changes. ParentId and IsActive are auto-properties that never
 * notify. Phones here are plain strings, not the Phone type used by the full records, and no
 * validation attributes apply.
 */
using System;
using System.Runtime.Serialization;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class EntitySummaryName : DataTransferObject
    {

        #region codeSmith
        private string _description;

        private string _phone;

        private string _mobile;

        private string _email;
       
        #endregion

        /// <summary>
        /// A non-nullable Guid, so it is always present in the serialized data even when never
        /// assigned.
        /// </summary>
        [DataMember]
        public Guid ParentId
        {
            get;
            set;
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// The string != check means assigning identical text a second time does not notify.
        /// </summary>
        [DataMember]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    _phone = value;
                    NotifyPropertyChanged("Phone");
                }
            }
        }

        [DataMember]
        public string Mobile
        {
            get { return _mobile; }
            set
            {
                if (_mobile != value)
                {
                    _mobile = value;
                    NotifyPropertyChanged("Mobile");
                }
            }
        }

        [DataMember]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        /// <summary>
        /// Nothing in this class sets it, so a new row starts false, unlike records built by the
        /// CreateNew methods that set IsActive.
        /// </summary>
        [DataMember]
        public bool IsActive
        {
            get;
            set;
        }
    }
}
