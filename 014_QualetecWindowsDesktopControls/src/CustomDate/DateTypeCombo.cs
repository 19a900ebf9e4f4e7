/*
 * Lists the filter dates for one kind of record. Setup finds the filter-date enum for DateType in
 * a static table. It lists each distinct int value of that enum, with its name split into words,
 * and uses that int as the item's value. DateTypeFilter reads and sets the selection. DateType
 * must be set before Setup runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;

namespace Qualetec.Windows.Desktop.Controls.CustomDate
{
    /// <summary>
    /// Offers the dates a search can filter on for one kind of record (DateType); the value of an
    /// item is the member of that record's filter-date enum, which the server filters by.
    /// </summary>
    public class DateTypeCombo : CustomMultiColumnCombo
    {
        /// <summary>
        /// ReceivedPayment and IssuePayment both map to PaymentFilterDate, so both offer the same
        /// dates.
        /// </summary>
        private static readonly Dictionary<TordeMex.FilterDateType, Type> FilterDates = new Dictionary<TordeMex.FilterDateType, Type>
        {
            { TordeMex.FilterDateType.Quote, typeof(TordeMex.QuoteFilterDate) },
            { TordeMex.FilterDateType.WorkOrder, typeof(TordeMex.WorkOrderFilterDate) },
            { TordeMex.FilterDateType.Invoice, typeof(TordeMex.InvoiceFilterDate) },
            { TordeMex.FilterDateType.ReceivedPayment, typeof(TordeMex.PaymentFilterDate) },
            { TordeMex.FilterDateType.Order, typeof(TordeMex.OrderFilterDate) },
            { TordeMex.FilterDateType.Bill, typeof(TordeMex.BillFilterDate) },
            { TordeMex.FilterDateType.IssuePayment, typeof(TordeMex.PaymentFilterDate) },
            { TordeMex.FilterDateType.Customer, typeof(TordeMex.CustomerFilterDate) },
            { TordeMex.FilterDateType.Supplier, typeof(TordeMex.SupplierFilterDate) },
            { TordeMex.FilterDateType.Vehicle, typeof(TordeMex.VehicleFilterDate) },
            { TordeMex.FilterDateType.SmsLog, typeof(TordeMex.SmsLogFilterDate) }
        };

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TordeMex.FilterDateType DateType { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int? DateTypeFilter
        {
            // Null when nothing is selected.
            get { return SelectedValue as int?; }
            set { SelectedValue = value; }
        }

        public override void Setup()
        {
            // A DateType missing from the table throws KeyNotFoundException here. Further down,
            // Distinct lists enum members that share a value only once, under the name
            // Enum.GetName gives for that value.
            var type = FilterDates[DateType];
            DisplayMember = "Description";
            ValueMember = "Key";
            AddColumn("Key", "Key", "Key", false);
            AddColumn("Description", "Date type", "Description", DataGridViewAutoSizeColumnMode.Fill, true);
            // "WofIssuedDate" is shown as "Wof Issued Date".
            DataSource = Enum.GetValues(type).Cast<int>().Distinct()
                .Select(k => new ComboItem<int>(k, Regex.Replace(Enum.GetName(type, k), "(?<=[a-z])(?=[A-Z])", " "))).ToList();
            base.Setup();
        }
    }
}
