/*
 * Hands out formatted sequence numbers. NextNumber finds the NumberSetting whose Key matches
 * exactly and advances its counter. It then zero-pads the counter to the setting's Length and
 * wraps it in Prefix and Suffix.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.DomainObjects;

namespace Qualetec.DorlaBex.Domain.Collections
{
    [Serializable]
    public class NumberCollection : DomainObjectCollection<NumberSetting>
    {
        /// <summary>
        /// Static, so one lock serialises increments across every NumberCollection instance, not
        /// just this one.
        /// </summary>
        private static object sync= new object();

        [Bamboo.Prevalence.Attributes.Query]
        public string NextNumber(string key)
        {
            // Whitespace-only keys also raise ArgumentNullException, while a key with no matching
            // setting raises ArgumentException.
            if (string.IsNullOrWhiteSpace(key)) throw new ArgumentNullException("key");
            var number = this.GetByKey(key);
            if (number == null) throw new ArgumentException("Key not found");
            lock (sync)
            {
                // The counter is incremented before formatting, so a setting stored at 41 yields
                // 42 and keeps 42 for the next call.
                number.NextNumber++;
                return this.ConstructNumber(number);    
            }
        }

        private string ConstructNumber(NumberSetting number)
        {
            var sNumber = number.NextNumber.ToString();
            // Example: 42 with Length 5, Prefix "Q" and Suffix null gives "Q00042". A number
            // already as long as Length is left unpadded, and string.Format renders a null Prefix
            // or Suffix as empty.
            while (sNumber.Length < number.Length)
            {
                sNumber = "0" + sNumber;
            }

            return string.Format("{0}{1}{2}", number.Prefix, sNumber, number.Suffix);
        }

        private NumberSetting GetByKey(string key)
        {
            // The comparison is ordinal and case-sensitive, and when keys are duplicated the first
            // match in collection order wins.
            return this.Where(n => n.Key == key).FirstOrDefault();
        }

    }
}
