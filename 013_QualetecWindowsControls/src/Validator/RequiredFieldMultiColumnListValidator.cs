using Qualetec.Windows.Controls;

namespace Qualetec.Windows.Validator
{
    /// <summary>
    /// The required check for list controls. With ShouldbeInList, text that picks no item of the
    /// list fails too, with NotInListMessage.
    /// </summary>
    public class RequiredFieldMultiColumnListValidator : RequiredFieldValidator
    {
        private bool _notInList;

        public bool ShouldbeInList { get; set; }

        public string NotInListMessage { get; set; }

        protected override string FailureMessage
        {
            get { return _notInList ? NotInListMessage : ErrorMessage; }
        }

        protected override bool EvaluateIsValid(string text)
        {
            _notInList = false;
            if (!base.EvaluateIsValid(text))
                return false;

            var listControl = ControlToValidate as IListControl;
            _notInList = ShouldbeInList && listControl != null && text.Trim().Length > 0 && listControl.SelectedIndex < 0;
            return !_notInList;
        }
    }
}
