/*
 * The customer search criteria; Search and Clear are raised by their buttons.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Customer;

namespace Qualetec.Windows.Presentation.Customer.Controls
{
    public class SearchCustomerControl : FieldControl, ISearchCustomerControl
    {
        private readonly TextBox _code, _name;
        private readonly CheckBox _inactive;
        private readonly DateTimePicker _start, _end;

        public SearchCustomerControl()
        {
            _code = TextField("Code");
            _name = TextField("Name");
            _inactive = Check("Include inactive");
            _start = Date("From");
            _end = Date("To");
            _start.Checked = _end.Checked = false;
            var search = Field("", new Button { Text = "&Search" });
            search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 190;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string CustomerCode { get { return _code.Text; } set { _code.Text = value; } }
        public string CustomerName { get { return _name.Text; } set { _name.Text = value; } }
        public int? SalesTransaction { get; set; }
        public int? BalanceDue { get; set; }
        public bool IncludeInActive { get { return _inactive.Checked; } set { _inactive.Checked = value; } }
        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return _start.Checked ? _start.Value.Date : (DateTime?)null; } set { _start.Checked = value.HasValue; if (value.HasValue) _start.Value = value.Value; } }
        public DateTime? EndDate { get { return _end.Checked ? _end.Value.Date : (DateTime?)null; } set { _end.Checked = value.HasValue; if (value.HasValue) _end.Value = value.Value; } }
        public int? Period { get; set; }

        public void CustomerFocus()
        {
            _name.Focus();
        }

        public void ClearCriteria()
        {
            CustomerCode = CustomerName = string.Empty;
            StartDate = EndDate = null;
            if (Clear != null) Clear(this, EventArgs.Empty);
        }
    }
}
