using System.Drawing;
using System.Windows.Forms;

namespace Qualetec.Windows.Validator
{
    /// <summary>
    /// Fails while the text, trimmed, still equals InitialValue (empty by default); the control
    /// shows RequiredFieldColor as its background until it passes.
    /// </summary>
    public class RequiredFieldValidator : ValidatorBase
    {
        public string InitialValue { get; set; }

        public Color RequiredFieldColor { get; set; }

        protected override bool EvaluateIsValid(string text)
        {
            return text.Trim() != (InitialValue ?? string.Empty).Trim();
        }

        protected override void OnValidated(Control control)
        {
            if (control == null)
                return;
            if (IsValid)
                control.ResetBackColor();
            else if (!RequiredFieldColor.IsEmpty)
                control.BackColor = RequiredFieldColor;
        }
    }
}
