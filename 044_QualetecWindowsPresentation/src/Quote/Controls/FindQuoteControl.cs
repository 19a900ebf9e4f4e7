/*
 * The quote search criteria; Search is raised by its button.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Quote;

namespace Qualetec.Windows.Presentation.Quote.Controls
{
    public class FindQuoteControl : FieldControl, IFindQuoteControl
    {
        private readonly TextBox _number, _plate;
        private readonly DateTimePicker _start, _end;
        private readonly Button _search;

        public FindQuoteControl()
        {
            _number = TextField("Quote no.");
            _plate = TextField("Registration");
            _start = Date("From");
            _end = Date("To");
            _start.Checked = _end.Checked = false;
            _search = Field("", new Button { Text = "&Search" });
            _search.Click += (s, e) => { if (Search != null) Search(this, e); };
            Height = 160;
        }

        public event EventHandler Search;
        public event EventHandler Clear;

        public string QuoteNumber { get { return _number.Text; } set { _number.Text = value; } }
        public Guid? CustomerId { get; set; }
        public Guid? QuoteTo { get; set; }
        public string VehiclePlateNumber { get { return _plate.Text; } set { _plate.Text = value; } }
        public int? DateTypeFilter { get; set; }
        public DateTime? StartDate { get { return GetDate(_start); } set { SetDate(_start, value); } }
        public DateTime? EndDate { get { return GetDate(_end); } set { SetDate(_end, value); } }
        public int? Period { get; set; }
        public bool AllowSearch { set { _search.Enabled = value; } }
        public int? StatusId { get; set; }
    }
}
