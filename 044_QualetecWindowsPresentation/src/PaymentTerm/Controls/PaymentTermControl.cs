/*
 * A payment term: name, description, when it falls due and the early-payment discount.
 */
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Validator;
using Qualetec.Windows.View.PaymentTerm;

namespace Qualetec.Windows.Presentation.PaymentTerm.Controls
{
    /// <summary>
    /// Field editor for one payment term, built from labelled fields of the base FieldControl and
    /// read or written through the view properties; Cleanup resets the entry so it can be reused.
    /// </summary>
    public class PaymentTermControl : FieldControl, IPaymentTermControl
    {
        private readonly TextBox _name, _description;
        private readonly ComboBox _due;
        private readonly NumericUpDown _dueDays, _discount, _within;
        private readonly RequiredFieldValidator _nameRequired;

        public PaymentTermControl()
        {
            _name = TextField("Name");
            // The name check starts switched off; PaymentNameMandatory turns it on and tints the
            // box.
            _nameRequired = new RequiredFieldValidator { ControlToValidate = _name, ErrorMessage = "Enter the name of the payment term.", NeedToValidate = false };
            _description = TextField("Description");
            _due = Combo("Due", EnumItems(typeof(TordeMex.PaymentTermType)));
            _dueDays = Number("Due in days", 0);
            _discount = Number("Discount %");
            _within = Number("If paid within days", 0);
        }

        public string PaymentName { get { return _name.Text; } set { _name.Text = value; } }
        public string Description { get { return _description.Text; } set { _description.Text = value; } }
        /// <summary>
        /// Reads null when the combo value is not a boxed int; writing null selects value 0.
        /// </summary>
        public int? DueId { get { return _due.SelectedValue as int?; } set { _due.SelectedValue = value ?? 0; } }
        public int DueDays { get { return (int)_dueDays.Value; } set { _dueDays.Value = value; } }
        /// <summary>
        /// Read as a fraction: 5 in the box reads 0.05.
        /// </summary>
        public decimal Discount { get { return _discount.Value / 100; } set { _discount.Value = value; } }
        public int PayedWithinDays { get { return (int)_within.Value; } set { _within.Value = value; } }
        /// <summary>
        /// Light yellow marks the name as required; the default window colour comes back when it is
        /// not.
        /// </summary>
        public bool PaymentNameMandatory { set { _nameRequired.NeedToValidate = value; _name.BackColor = value ? System.Drawing.Color.LightYellow : System.Drawing.SystemColors.Window; } }

        public void Setup()
        {
        }

        public void Cleanup()
        {
            // Chained assignments: both text boxes get empty text and both day counts get zero.
            PaymentName = Description = string.Empty;
            DueDays = PayedWithinDays = 0;
            Discount = 0;
        }

        public void InitialFocus()
        {
            _name.Focus();
        }
    }
}
