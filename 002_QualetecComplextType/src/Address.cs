/*
 * Address is a serializable data-contract value with text parts and a country id, plus two text
 * forms. ToString joins the non-blank text parts with ", ", and DisplayAddress returns that
 * string. Equals and GetHashCode both use it, so two addresses with different CountryId values, or
 * differing only in blank parts, count as equal.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Qualetec.ComplextType
{
    [Serializable]
    [DataContract]
    public class Address 
    {     
         [DataMember]
        public string Street { get; set; }
         [DataMember]
        public string Suburb { get; set; }
         [DataMember]
        public string City { get; set; }
         [DataMember]
        public string Postcode { get; set; }
         [DataMember]
        public int CountryId { get; set; }       

        public override string ToString()
        {
            string result="";
            if (!string.IsNullOrWhiteSpace(Street)) result=Street;
            // Each step adds the separator only if something is already there. For example, a
            // blank Street and Suburb "X" give "X" with no leading comma.
            if (!string.IsNullOrWhiteSpace(Suburb)) result = result.Length > 0 ? result + ", " + Suburb : Suburb;
            if (!string.IsNullOrWhiteSpace(City)) result = result.Length > 0 ? result + ", " + City : City;
            if (!string.IsNullOrWhiteSpace(Postcode)) result = result.Length > 0 ? result + ", " + Postcode : Postcode;
            return result;
        }

        public string ToInlineAddress()
        {
            // Every part gets its own line, and null or blank parts become empty lines. The result
            // ends with a newline.
            var sb = new StringBuilder();
            sb.AppendLine(Street);
            sb.AppendLine(Suburb);
            sb.AppendLine(City);
            sb.AppendLine(Postcode);
            return sb.ToString();

        }

        public string DisplayAddress
        {
            get
            {
                return ToString();
            }
        }

        public override bool Equals(Object obj)
        {
            // See if the argument is null or a different type.
            if (obj == null)
                return false;

            // Compare the display strings of both addresses.
            Address a = obj as Address;
            if (a == null)
                return false;
            else
                return DisplayAddress.Equals(a.DisplayAddress);
        }

        public override int GetHashCode()
        {
            // Hashing the same string that Equals compares keeps equal addresses on equal hash
            // codes.
            return DisplayAddress.GetHashCode();
        }
    }
}
