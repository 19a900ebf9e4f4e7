using System;
using System.Runtime.Serialization;

namespace Qualetec.ComplextType
{
    [Serializable]
    [DataContract]
    public class Phone : IComparable<Phone>
    {
        [DataMember]
        public string AreaCode { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Extension { get; set; }

        public override string ToString()
        {          
            var areaCode = string.Empty;
            var ext = string.Empty;
            if (!string.IsNullOrWhiteSpace(AreaCode))
                areaCode = string.Format("({0}) ", AreaCode);
            if (!string.IsNullOrWhiteSpace(Extension))
                ext = string.Format("-{0}", Extension);

                   
            return string.Format("{0}{1}{2}", areaCode, Number, ext);           
        }
        

        /// <summary>
        /// Gets the Phone as a display string as it would be presented to users.
        /// </summary>
        public string DisplayPhone
        {
            get
            {
                return this.ToString();
            }
        }

        /// <summary>
        /// Returns the phone number as a string for storing in the Db.
        /// </summary>
        public string ToDbString()
        {
            return string.Format("{0}|{1}|{2}", AreaCode, Number, Extension);
        }
       
        /// <summary>
        /// For sorting the phone number.
        /// </summary>
        public int CompareTo(Phone other)
        {
            return StringComparer.OrdinalIgnoreCase.Compare(this.ToString(), other.ToString());
        }

        public override bool Equals(Object obj)
        {
            // See if the argument is null or a different type.
            if (obj == null)
                return false;

            // Compare the display strings of both phone numbers.
            Phone p = obj as Phone;
            if (p == null)
                return false;
            else
                return this.DisplayPhone.Equals(p.DisplayPhone);
        }

        public override int GetHashCode()
        {
            return this.DisplayPhone.GetHashCode();
        }

      
       
    }
}
