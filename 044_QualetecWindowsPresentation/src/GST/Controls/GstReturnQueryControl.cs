/*
 * The GST return period, method and adjustments.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.GST;

namespace Qualetec.Windows.Presentation.GST.Controls
{
    /// <summary>
    /// Lays out two date pickers, a two-entry method list and two numeric boxes on the base field
    /// layout, each mapped to a view property. Reading the range widens it to whole days.
    /// </summary>
    public class GstReturnQueryControl : FieldControl, IGstReturnQueryControl
    {
        private readonly DateTimePicker _start, _end;
        private readonly ComboBox _method;
        private readonly NumericUpDown _debit, _credit;

        public GstReturnQueryControl()
        {
            _start = Field("From", new DateTimePicker());
            _end = Field("To", new DateTimePicker());
            _method = Combo("GST method", new[] { "Invoice basis", "Payments basis" });
            _debit = Number("Debit adjustment");
            _credit = Number("Credit adjustment");
        }

        public DateTime Start { get { return _start.Value.Date; } set { _start.Value = value; } }
        /// <summary>
        /// End is pushed to the last tick of its day. For example, 31 March 10:15 reads as 31 March
        /// 23:59:59.9999999, so the whole end day falls inside the range.
        /// </summary>
        public DateTime End { get { return _end.Value.Date.AddDays(1).AddTicks(-1); } set { _end.Value = value; } }
        /// <summary>
        /// The method is the list position: 0 means invoice basis, 1 means payments basis, and -1
        /// means nothing is selected.
        /// </summary>
        public int GstMethod { get { return _method.SelectedIndex; } set { _method.SelectedIndex = value; } }
        public decimal DebitAdjustment { get { return _debit.Value; } set { _debit.Value = value; } }
        public decimal CreditAdjustment { get { return _credit.Value; } set { _credit.Value = value; } }
    }
}
