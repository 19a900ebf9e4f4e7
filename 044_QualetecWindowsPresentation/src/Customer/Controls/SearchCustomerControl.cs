/*
 * The customer search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    /// <summary>
    /// Collects customer search criteria and a date range. Search is raised only with valid dates;
    /// ClearCriteria raises Clear.
    /// </summary>
    public class SearchCustomerControl : DateSearchControl, ISearchCustomerControl
    {
        private readonly TextBox _code, _name;
        private readonly CheckBox _inactive;
        private readonly ComboBox _sales, _balance;

        public SearchCustomerControl()
        {
            _code = TextField("Code");
            _name = TextField("Name");
            _inactive = Check("Include inactive");
            // Each drop-down's options come from the named enumeration.
            _sales = Choice("Sales", typeof(TordeMex.SalesTransaction));
            _balance = Choice("Balance overdue", typeof(TordeMex.BalanceOverdue));
            // Adds the base class's date range fields for customer dates; DatesValid checks them
            // before a search.
            DateFilter(TordeMex.FilterDateType.Customer);
            var search = Field("", new Button { Text = "&Search" });
            // With no handler, or with invalid dates, the click does nothing.
            search.Click += (s, e) => { if (Search != null && DatesValid()) Search(this, e); };
            Height = 235;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string CustomerCode { get { return _code.Text; } set { _code.Text = value; } }
        public string CustomerName { get { return _name.Text; } set { _name.Text = value; } }
        /// <summary>
        /// Chosen gives null when no option is selected, and Choose with null clears the choice.
        /// </summary>
        public int? SalesTransaction { get { return Chosen(_sales); } set { Choose(_sales, value); } }
        public int? BalanceDue { get { return Chosen(_balance); } set { Choose(_balance, value); } }
        public bool IncludeInActive { get { return _inactive.Checked; } set { _inactive.Checked = value; } }

        public void CustomerFocus()
        {
            _name.Focus();
        }

        /// <summary>
        /// Clears the code, name and both dates but leaves the inactive flag, sales and balance
        /// choices unchanged. Clear is raised afterwards.
        /// </summary>
        public void ClearCriteria()
        {
            CustomerCode = CustomerName = string.Empty;
            StartDate = EndDate = null;
            if (Clear != null) Clear(this, EventArgs.Empty);
        }
    }
}
