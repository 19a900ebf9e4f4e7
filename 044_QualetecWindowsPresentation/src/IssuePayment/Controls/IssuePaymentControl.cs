/*
 * A refund or payment issued to a customer or supplier: the payee (listed by entity type), its
 * balance, amount, method, date, reference and memo.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.IssuePayment;

namespace Qualetec.Windows.Presentation.IssuePayment.Controls
{
    /// <summary>
    /// Lays out its inputs in the order the constructor creates them, using the FieldControl
    /// helpers. The payee list stays empty until EntityType is set.
    /// </summary>
    public class IssuePaymentControl : FieldControl, IIssuePaymentControl
    {
        private readonly ComboBox _entity, _method;
        private readonly Label _balance, _balanceCaption, _entityCaption;
        private readonly NumericUpDown _amount;
        private readonly TextBox _reference, _memo;
        private readonly DateTimePicker _date;
        /// <summary>
        /// Holds the last value given to EntityType. Until EntityType is first set, it is the
        /// enum's default value.
        /// </summary>
        private TordeMex.EntityType _entityType;

        public IssuePaymentControl()
        {
            _entity = Combo("Payee");
            _balance = Field("Balance", new Label());
            _amount = Number("Amount");
            _method = Combo("Payment method", EnumItems(typeof(TordeMex.PaymentMethod)));
            _date = Field("Date", new DateTimePicker());
            _reference = TextField("Reference");
            _memo = TextField("Memo");
            // Gets the caption by taking the control just before the combo in its parent's child
            // list. This works only while the helper puts the caption Label directly before the
            // input; any other control in that place makes this cast throw.
            _entityCaption = (Label)_entity.Parent.Controls[_entity.Parent.Controls.GetChildIndex(_entity) - 1];
            _balanceCaption = (Label)_balance.Parent.Controls[_balance.Parent.Controls.GetChildIndex(_balance) - 1];
        }

        /// <summary>
        /// Returns Guid.Empty when no payee is selected or when the selected value is not a Guid.
        /// </summary>
        public Guid EntityId { get { return _entity.SelectedValue as Guid? ?? Guid.Empty; } set { _entity.SelectedValue = value; } }
        public decimal Amount { get { return _amount.Value; } set { _amount.Value = value; } }
        /// <summary>
        /// Returns 0 when no payment method is selected.
        /// </summary>
        public int PaymentMethodId { get { return _method.SelectedValue as int? ?? 0; } set { _method.SelectedValue = value; } }
        /// <summary>
        /// This property can only be set. It formats the value with two decimals and group
        /// separators in the current culture; for example, 1234.5 shows as "1,234.50" under en-US.
        /// </summary>
        public decimal EntityBalance { set { _balance.Text = value.ToString("N2"); } }
        public string Reference { get { return _reference.Text; } set { _reference.Text = value; } }
        /// <summary>
        /// Drops the time of day, so the presenter gets only the calendar date.
        /// </summary>
        public DateTime PaymentDate { get { return _date.Value.Date; } set { _date.Value = value; } }
        public string Memo { get { return _memo.Text; } set { _memo.Text = value; } }
        public string EntityBalanceCaption { set { _balanceCaption.Text = value; } }
        public string PayeePayerCaption { set { _entityCaption.Text = value; } }

        public TordeMex.EntityType EntityType
        {
            get { return _entityType; }
            // Every set calls the server again and rebinds the payee list. Any value other than
            // Supplier loads customers.
            set
            {
                _entityType = value;
                if (value == TordeMex.EntityType.Supplier)
                {
                    var response = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
                    _entity.DisplayMember = "SupplierName";
                    _entity.ValueMember = "Id";
                    // The display and value members are set before the data source. If the call
                    // fails, the combo keeps whatever list it had before.
                    if (response.Success) _entity.DataSource = response.Suppliers;
                }
                else
                {
                    var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
                    _entity.DisplayMember = "CustomerName";
                    _entity.ValueMember = "Id";
                    if (response.Success) _entity.DataSource = response.Customers;
                }
            }
        }

        /// <summary>
        /// Focus starts on the amount, not on the payee.
        /// </summary>
        public void InitialFocus()
        {
            _amount.Focus();
        }
    }
}
