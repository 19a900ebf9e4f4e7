/*
 * The customer's unpaid invoices; the ticked ones are paid, and the applied amount may be edited.
 * Double-clicking opens the invoice (DisplayInvoiceDue).
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.ReceivePayment;

namespace Qualetec.Windows.Presentation.ReceivePayment.Controls
{
    /// <summary>
    /// Editable grid of a customer's unpaid invoices. Edits are reported through three events, and
    /// no totals are worked out here.
    /// </summary>
    public class InvoiceDueGrid : GridControl<InvoiceDueSummary>, IInvoiceDueGrid
    {
        /// <summary>
        /// Applied amount of the selected row as a cell edit begins. It is sent as the old value
        /// when that amount changes.
        /// </summary>
        private decimal _oldAmount;

        public InvoiceDueGrid()
        {
            DisplayButtons = false;
            // The grid is made editable so the tick and the applied amount can be changed in
            // place.
            GridResult.ReadOnly = false;
            // Reads the selected row on the assumption that the edited cell belongs to it. With no
            // selection, the old amount is 0.
            GridResult.CellBeginEdit += (s, e) => _oldAmount = Selected == null ? 0 : Selected.AmountApplied;
            GridResult.CellValueChanged += (s, e) =>
            {
                // A negative row index, as for a header cell, gives no row, and nothing is raised.
                var row = e.RowIndex < 0 ? null : GridResult.Rows[e.RowIndex].DataBoundItem as InvoiceDueSummary;
                if (row == null) return;
                // Only the AmountApplied column raises AmountAppliedChanged, with the old value,
                // the new value and the row. For example, editing 0 to 150 passes (0, 150, row).
                // Any other column, such as the tick, raises ValueChanged.
                if (GridResult.Columns[e.ColumnIndex].DataPropertyName == "AmountApplied")
                {
                    if (AmountAppliedChanged != null) AmountAppliedChanged(_oldAmount, row.AmountApplied, row);
                }
                else if (ValueChanged != null) ValueChanged(row);
            };
            GridResult.CellDoubleClick += (s, e) => { if (DisplayInvoiceDue != null) DisplayInvoiceDue(this, e); };
        }

        public event Action<InvoiceDueSummary> ValueChanged;
        public event Action<decimal, decimal, InvoiceDueSummary> AmountAppliedChanged;
        public event EventHandler DisplayInvoiceDue;

        public InvoiceDueSummary[] SelectedInvoices
        {
            // Returns the ticked invoices in grid order, whatever row is highlighted. It returns
            // an empty array when none are ticked.
            get { return GridResult.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<InvoiceDueSummary>().Where(i => i.Ticked).ToArray(); }
        }

        public InvoiceDueSummary SelectedInvoice { get { return Selected; } }

        public bool CheckAll
        {
            set
            {
                // Writes the tick straight onto every bound invoice. Refresh then repaints so the
                // new ticks show.
                foreach (var invoice in GridResult.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<InvoiceDueSummary>())
                    invoice.Ticked = value;
                GridResult.Refresh();
            }
        }

    }
}
