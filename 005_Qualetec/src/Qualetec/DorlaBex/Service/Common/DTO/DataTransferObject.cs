/*
 * Base record for service data contracts: carries a Guid identity with creation and update stamps,
 * and lets subclasses raise PropertyChanged through a protected helper.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class DataTransferObject : IDomainObject, INotifyPropertyChanged
    {
        private Guid _id;

        [DataMember]
        public Guid Id
        {
            get { return _id; }
            // Setting Id or any stamp raises no notification; only subclass calls to
            // NotifyPropertyChanged do.
            set { _id = value; }
        }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public Guid CreatedBy { get; set; }

        [DataMember]
        public DateTime UpdatedDate { get; set; }

        [DataMember]
        public Guid UpdatedBy { get; set; }

        protected void NotifyPropertyChanged(string propertyInfo)
        {
            // Copying to a local first keeps a concurrent unsubscribe from nulling the delegate
            // between check and call.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyInfo));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
