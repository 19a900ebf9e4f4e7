using System.Text.RegularExpressions;

namespace Qualetec.Windows.Validator
{
    /// <summary>
    /// Passes empty text and text in which ValidationExpression finds a match.
    /// </summary>
    public class RegularExpressionValidator : ValidatorBase
    {
        public string ValidationExpression { get; set; }

        protected virtual RegexOptions Options
        {
            get { return RegexOptions.None; }
        }

        protected override bool EvaluateIsValid(string text)
        {
            return text.Trim().Length == 0 || string.IsNullOrEmpty(ValidationExpression)
                   || Regex.IsMatch(text, ValidationExpression, Options);
        }
    }

    /// <summary>
    /// An e-mail address check; letters match in either case.
    /// </summary>
    public class EmailValidator : RegularExpressionValidator
    {
        protected override RegexOptions Options
        {
            get { return RegexOptions.IgnoreCase; }
        }
    }
}
