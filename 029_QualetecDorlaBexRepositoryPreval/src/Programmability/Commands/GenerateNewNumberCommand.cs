/*
 * Advances a stored counter, picked by key, and returns the next document number as a string.
 * Execute finds the NumberSetting with that Key and asks GetNumberFormatPreference for a
 * preference model; only the keys Invoice, WorkOrder and Quote get one. It then moves NextNumber
 * forward and lets ConstructNumber format the new value. The NumberSetting is changed in place, so
 * each run uses up a number. Formatting follows the preference when there is one, and otherwise
 * the setting's own prefix, suffix and length.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using Qualetec.DorlaBex.Repository.Prevalence.PreferenceModel;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class GenerateNewNumberCommand : ICommand
    {
        private readonly string key;

        public GenerateNewNumberCommand(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException("key");

            this.key = key;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException("key");

            var number = GetByKey(key, theSystem);

            if (number == null)
                throw new RecordNotFoundException("Key not found");

            var numberFormatPreference = GetNumberFormatPreference(key, theSystem);

            // A preference start value above the counter makes the counter jump to it instead of
            // incrementing. With NumberStartFrom 1000 and NextNumber 5 the result uses 1000; with
            // NextNumber 1000 or more it simply adds one.
            if ((numberFormatPreference != null) && (numberFormatPreference.NumberStartFrom > number.NextNumber))
                number.NextNumber = numberFormatPreference.NumberStartFrom;
            else
                number.NextNumber = number.NextNumber + 1;

            return ConstructNumber(number, numberFormatPreference);
        }

        #endregion

        private string ConstructNumber(NumberSetting number, INumberFormatPreferenceModel numberFormatPreference)
        {
            if (numberFormatPreference != null)
                return ConstructNumberWithFormating(number, numberFormatPreference);
            
            return ConstructStandardNumber(number);
        }

        private string ConstructNumberWithFormating(NumberSetting number, INumberFormatPreferenceModel numberFormatPreference)
        {
            // Format 0 means a zero-padded number between the preference's prefix and suffix, with
            // no date part.
            if (numberFormatPreference.Format == 0)
                return string.Format("{0}{1}{2}", numberFormatPreference.Prefix,
                    GetDefaultStyle(number, numberFormatPreference), numberFormatPreference.Suffix);

            // Any other format puts a date stamp from GetStyle between the prefix and the number,
            // and the number is not padded.
            return string.Format("{0}{1}{2}{3}", numberFormatPreference.Prefix,
                GetStyle(numberFormatPreference.Format), number.NextNumber, numberFormatPreference.Suffix);
        }

        private static string ConstructStandardNumber(NumberSetting number)
        {
            string nextNumber = number.NextNumber.ToString();

            // Padding fills the setting's Length minus the prefix and suffix characters. Prefix
            // INV, empty suffix, Length 8 and NextNumber 42 give a width of 5 and the result
            // INV00042. If prefix and suffix already reach Length, the number is left unpadded.
            var prefixSuffixLen = (string.Format("{0}{1}", number.Prefix, number.Suffix).Length);
            
            var prefixSuffixFix = number.Length - prefixSuffixLen;

            while (nextNumber.Length < prefixSuffixFix)
                nextNumber = "0" + nextNumber;

            return string.Format("{0}{1}{2}", number.Prefix, nextNumber,
                number.Suffix);
        }

        private NumberSetting GetByKey(string key, DorlaBexSystem theSystem)
        {
            // Returns the first setting whose key matches exactly, or null, which Execute turns
            // into RecordNotFoundException.
            return theSystem.Numbers.Where(n => n.Key == key).FirstOrDefault();
        }

        private INumberFormatPreferenceModel GetNumberFormatPreference(string key, DorlaBexSystem theSystem)
        {
            INumberFormatPreferenceModel preference = null;

            // Any key other than these three gets no preference, so its number is built by
            // ConstructStandardNumber.
            switch (key)
            {
                case "Invoice":
                    preference = new InvoiceNumberFormatPreferenceModel(theSystem);
                    break;
                case "WorkOrder":
                    preference = new WorkOrderNumberFormatPreferenceModel(theSystem);
                    break;
                case "Quote":
                    preference = new QuoteNumberFormatPreferenceModel(theSystem);
                    break;
            }

            return preference;
        }

        private string GetStyle(int format)
        {
            var date = DateTime.Now;

            var result = "";
            // The stamp uses the local clock at execution time. Enum.ToObject accepts values with
            // no named member, so an unknown format falls to the default branch and adds no stamp.
            switch ((TordeMex.NumberFormat)Enum.ToObject(typeof(TordeMex.NumberFormat), format))
            {
                case TordeMex.NumberFormat.YearDayOfYear:
                    // Two-digit year followed by the day of year padded to three digits, so the
                    // seventh day gives 007 after the year.
                    result = string.Format("{0:yy}{1}", date, date.DayOfYear.ToString("000"));
                    break;
                case TordeMex.NumberFormat.YearMonthStamp:
                    result = date.ToString("yyMM");
                    break;
                case TordeMex.NumberFormat.YearStamp:
                    result = date.ToString("yyyy");
                    break;
                default:
                    result = "";
                    break;
            }

            return result;
        }

        private string GetDefaultStyle(NumberSetting number, INumberFormatPreferenceModel numberFormatPreference)
        {
            // Same padding rule as ConstructStandardNumber, except that the prefix and suffix
            // lengths come from the preference while the total width still comes from the
            // setting's Length.
            int len = (string.Format("{0}{1}", numberFormatPreference.Prefix, numberFormatPreference.Suffix).Length);
            len = number.Length - len;

            var nextNumber = number.NextNumber.ToString();

            while (nextNumber.Length < len)
                nextNumber = "0" + nextNumber;

            return nextNumber;
        }
    }
}
