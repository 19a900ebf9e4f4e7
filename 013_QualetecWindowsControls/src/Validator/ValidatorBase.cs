/*
 * Provides a base for text validators on Windows Forms controls and keeps a static registry of
 * them. Setting ControlToValidate adds the validator to a shared list. It leaves the list when the
 * control is disposed, when the property is cleared or when the validator itself is disposed. The
 * static Validate(container) takes a snapshot of the validators whose control is the container or
 * lies inside it, and runs each one. Each instance Validate runs the subclass's EvaluateIsValid on
 * the control's text, then the OnValidated hook, and shows any FailureMessage in one balloon
 * tooltip shared by all validators.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Qualetec.Windows.Validator
{
    public enum ValidationDataType
    {
        String,
        Integer,
        Double
    }

    /// <summary>
    /// Checks the text of ControlToValidate. A failed check shows ErrorMessage beside the control
    /// for MessageInterval milliseconds. Validate(container) checks every attached validator whose
    /// control lies in the container, e.g. a form before it saves.
    /// </summary>
    public abstract class ValidatorBase : Component
    {
        /// <summary>
        /// One registry for the whole application; every read and write locks on the list itself.
        /// </summary>
        private static readonly List<ValidatorBase> _validators = new List<ValidatorBase>();
        private static readonly ToolTip _messageTip = new ToolTip { IsBalloon = true, ToolTipIcon = ToolTipIcon.Warning };
        private Control _controlToValidate;

        protected ValidatorBase()
        {
            NeedToValidate = true;
            MessageInterval = 5000;
        }

        public Control ControlToValidate
        {
            get { return _controlToValidate; }
            set
            {
                lock (_validators)
                {
                    // Removing first keeps each validator in the list at most once, even if it is
                    // assigned to the same control twice.
                    _validators.Remove(this);
                    _controlToValidate = value;
                    if (value != null)
                    {
                        _validators.Add(this);
                        value.Disposed += (s, e) => { lock (_validators) _validators.Remove(this); };
                    }
                }
            }
        }

        public string ErrorMessage { get; set; }

        public int MessageInterval { get; set; }

        public bool NeedToValidate { get; set; }

        public bool IsValid { get; private set; }

        /// <summary>
        /// The message shown for the last failed check.
        /// </summary>
        protected virtual string FailureMessage
        {
            get { return ErrorMessage; }
        }

        protected abstract bool EvaluateIsValid(string text);

        public bool Validate()
        {
            Control control = _controlToValidate;
            // A validator that is switched off, or has no control, counts as valid; null text is
            // checked as empty.
            IsValid = !NeedToValidate || control == null || EvaluateIsValid(control.Text ?? string.Empty);
            OnValidated(control);
            // The balloon needs a window handle, so a control that is not shown yet gets only the
            // OnValidated effect. The message appears just below the control, at offset (0,
            // Height).
            if (!IsValid && control.IsHandleCreated && !string.IsNullOrEmpty(FailureMessage))
                _messageTip.Show(FailureMessage, control, 0, control.Height, MessageInterval);
            return IsValid;
        }

        protected virtual void OnValidated(Control control)
        {
        }

        public static bool Validate(Control container)
        {
            ValidatorBase[] validators;
            lock (_validators)
                validators = _validators.Where(v => v.ControlToValidate == container || container.Contains(v.ControlToValidate)).ToArray();

            bool valid = true;
            // The &= operator does not short-circuit, so every validator runs even after a
            // failure. Example: if the second of three fails, all three still run and the result
            // is false.
            foreach (ValidatorBase validator in validators)
                valid &= validator.Validate();
            return valid;
        }

        protected override void Dispose(bool disposing)
        {
            // Clearing ControlToValidate takes the validator out of the static registry.
            if (disposing)
                ControlToValidate = null;
            base.Dispose(disposing);
        }
    }
}
