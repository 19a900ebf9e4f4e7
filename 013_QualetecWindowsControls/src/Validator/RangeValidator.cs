using System.Globalization;

namespace Qualetec.Windows.Validator
{
    /// <summary>
    /// Passes empty text and numbers (as shown, currency and percent signs allowed) from MinValue
    /// to MaxValue; Type String checks nothing.
    /// </summary>
    public class RangeValidator : ValidatorBase
    {
        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public ValidationDataType Type { get; set; }

        protected override bool EvaluateIsValid(string text)
        {
            text = text.Replace(CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty).Trim();
            if (text.Length == 0 || Type == ValidationDataType.String)
                return true;

            decimal value;
            if (!decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value))
                return false;
            return value >= MinValue && value <= MaxValue;
        }
    }
}
