using System;
using System.Collections.Generic;
using System.Linq;

namespace Qualetec.DorlaBex.Service.Common.SMS
{
    public static class SMSHelper
    {
        /// <summary>
        /// Cuts the text into parts of at most maxLength characters, in order: 350 characters with
        /// 160 give parts of 160, 160 and 30. An empty or null text gives no part.
        /// </summary>
        public static IEnumerable<string> SplitByLength(this string text, int maxLength)
        {
            var parts = new List<string>();
            for (int index = 0; !string.IsNullOrEmpty(text) && index < text.Length; index += maxLength)
            {
                parts.Add(text.Substring(index, Math.Min(maxLength, text.Length - index)));
            }

            return parts;
        }

        /// <summary>
        /// Keeps the digits of a phone number and puts the country code in place of a leading 0:
        /// "021 123 4567" with "64" gives "64211234567". A number given with 00 or + keeps its own
        /// country code ("+61 4..." gives "614...").
        /// </summary>
        public static string ConvertToInternationFormat(this string number, string countryCode)
        {
            var digits = new string((number ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.StartsWith("00"))
            {
                return digits.Substring(2);
            }

            if (digits.StartsWith("0"))
            {
                return countryCode + digits.Substring(1);
            }

            return digits;
        }
    }
}
