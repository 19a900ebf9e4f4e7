/*
 * Defines GstCode, the serializable tax-code record behind IGstCode. It holds a short Code and
 * Description, an int GstType, a decimal Rate, a flag for whether the code is reported on the GST
 * return, and two account ids, one for tax collected and one for tax paid. Every property stores a
 * new value and calls NotifyPropertyChanged only when it differs from the current field. CreateNew
 * assigns a fresh Id and leaves everything else at its default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Service.Common.DTO
{
    [DataContract]
    public class GstCode : DataTransferObject, IGstCode
    {


        private string _code;
        private string _description;
        private int _gstType;
        private decimal _rate;
        private bool _reportOnGstReturn;
        private Guid _taxCollectedAccountId;
        private Guid _taxPaidAccountId;

        /// <summary>
        /// Required together with StringLength(3) means a validated code is one to three characters
        /// and not whitespace-only. A four-character code fails.
        /// </summary>
        [DataMember]
        [Required]
        [StringLength(3)]
        public string Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    NotifyPropertyChanged("Code");
                }
            }
        }

        [DataMember]
        [StringLength(30)]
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
        /// Stored as a bare int, so any value is accepted by the setter.
        /// </summary>
        [DataMember]
        public int GstType
        {
            get { return _gstType; }
            set
            {
                if (_gstType != value)
                {
                    _gstType = value;
                    NotifyPropertyChanged("GstType");
                }
            }
        }

        /// <summary>
        /// Compared by value, not scale: with 0.5 stored, assigning 0.50 is no change, no
        /// notification occurs and the stored scale stays as before.
        /// </summary>
        [DataMember]
        public decimal Rate
        {
            get { return _rate; }
            set
            {
                if (_rate != value)
                {
                    _rate = value;
                    NotifyPropertyChanged("Rate");
                }
            }
        }

        [DataMember]
        public bool ReportOnGstReturn
        {
            get { return _reportOnGstReturn; }
            set
            {
                if (_reportOnGstReturn != value)
                {
                    _reportOnGstReturn = value;
                    NotifyPropertyChanged("ReportOnGstReturn");
                }
            }
        }

        /// <summary>
        /// A non-nullable Guid, so it cannot be null. The setter compares Guid values, which makes
        /// reassigning the same id a no-op.
        /// </summary>
        [DataMember]
        public Guid TaxCollectedAccountId
        {
            get { return _taxCollectedAccountId; }
            set
            {
                if (_taxCollectedAccountId != value)
                {
                    _taxCollectedAccountId = value;
                    NotifyPropertyChanged("TaxCollectedAccountId");
                }
            }
        }

        [DataMember]
        public Guid TaxPaidAccountId
        {
            get { return _taxPaidAccountId; }
            set
            {
                if (_taxPaidAccountId != value)
                {
                    _taxPaidAccountId = value;
                    NotifyPropertyChanged("TaxPaidAccountId");
                }
            }
        }





        /// <summary>
        /// Only Id is set. Code starts null and fails Required until assigned, Rate is 0, and both
        /// account ids keep their default Guid value.
        /// </summary>
        public static GstCode CreateNew()
        {
            return new GstCode { Id = Guid.NewGuid()};
        }
    }
}
