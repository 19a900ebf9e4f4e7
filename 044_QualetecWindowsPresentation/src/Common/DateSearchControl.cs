/*
 * A search control with the desktop controls' DateWidget in one row: the date type, period and
 * dates that the search presenters send and the server filters by. Its other drop-downs leave their
 * first choice blank, which sends no criterion (null or Guid.Empty); SearchForm calls Setup, which
 * lists the customers or suppliers, when it prepares its view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Desktop.Controls.CustomDate;

namespace Qualetec.Windows.Presentation.Common
{
    public class DateSearchControl : FieldControl
    {
        private DateWidget _date;
        private readonly List<ComboBox> _customers = new List<ComboBox>(), _suppliers = new List<ComboBox>();

        protected void DateFilter(TordeMex.FilterDateType type)
        {
            _date = Field("Date", new DateWidget { DateType = type, Height = 50 });
            _date.Setup();
        }

        public int? DateTypeFilter { get { return _date.DateTypeFilter; } set { _date.DateTypeFilter = value; } }
        public int? Period { get { return _date.DatePeriod; } set { _date.DatePeriod = value; } }
        public DateTime? StartDate { get { return _date.StartDate; } set { _date.StartDate = value; } }
        public DateTime? EndDate { get { return _date.EndDate; } set { _date.EndDate = value; } }

        // The date row's own check, which shows its message beside the field, once a date type or a period
        // is chosen (the untouched row, whose pickers start on today, sends no dates).
        protected bool DatesValid()
        {
            return DateTypeFilter == null && Period == null || _date.IsValid();
        }

        protected override void ClearCriteria()
        {
            base.ClearCriteria();
            DateTypeFilter = Period = null;
        }

        public void Setup()
        {
            if (_customers.Any())
            {
                var response = Agent.AccountReceivableService.FindCustomerSummary(new FindCustomerSummaryRequest());
                if (response.Success)
                    foreach (var box in _customers) box.DataSource = new[] { new CustomerSummary { CustomerName = "" } }.Concat(response.Customers).ToList();
            }
            if (_suppliers.Any())
            {
                var response = Agent.AccountPayableService.FindSupplierSummary(new FindSupplierSummaryRequest());
                if (response.Success)
                    foreach (var box in _suppliers) box.DataSource = new[] { new SupplierSummary { SupplierName = "" } }.Concat(response.Suppliers).ToList();
            }
        }

        // Drop-downs that Setup fills with the customers or suppliers.
        protected ComboBox Customers(string label)
        {
            var box = Combo(label, null, "CustomerName", "Id");
            _customers.Add(box);
            return box;
        }

        protected ComboBox Suppliers(string label)
        {
            var box = Combo(label, null, "SupplierName", "Id");
            _suppliers.Add(box);
            return box;
        }

        // The enum's members; its None (0) is the blank first choice.
        protected ComboBox Choice(string label, Type enumType)
        {
            return Combo(label, EnumItems(enumType).Select(p => p.Key == 0 ? new KeyValuePair<int, string>(0, "") : p).ToList());
        }

        protected static int? Chosen(ComboBox box)
        {
            var key = box.SelectedValue as int?;
            return key == 0 ? null : key;
        }

        protected static void Choose(ComboBox box, int? key)
        {
            box.SelectedValue = key ?? 0;
        }
    }
}
