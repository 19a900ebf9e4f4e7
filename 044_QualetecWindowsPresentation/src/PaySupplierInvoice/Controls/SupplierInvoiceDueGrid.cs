/*
 * The supplier's unpaid invoices; the ticked ones are paid, and the applied amount may be edited.
 * Double-clicking opens the invoice (DisplaySupplierInvoiceDue).
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SupplierPayment;

namespace Qualetec.Windows.Presentation.PaySupplierInvoice.Controls
{
    /// <summary>
    /// The grid is made editable, and its cell edits are turned into two events. Changes to the
    /// applied amount raise AmountAppliedChanged with the old and new values. Edits to any other
    /// column raise ValueChanged.
    /// </summary>
    public class SupplierInvoiceDueGrid : GridControl<SupplierInvoiceDueSummary>, ISupplierInvoiceDueGrid
    {
        /// <summary>
        /// The applied amount as it stood when the current cell edit began.
        /// </summary>
        private decimal _oldAmount;

        public SupplierInvoiceDueGrid()
        {
            // Hides the base grid's buttons; payment happens through the tick boxes.
            DisplayButtons = false;
            GridResult.ReadOnly = false;
            // The old amount is recorded at the start of any cell edit, from the currently
            // selected row. It is 0 when no row is selected.
            GridResult.CellBeginEdit += (s, e) => _oldAmount = Selected == null ? 0 : Selected.AmountApplied;
            GridResult.CellValueChanged += (s, e) =>
            {
                // Header events (row index below 0) and rows not bound to a
                // SupplierInvoiceDueSummary are ignored.
                var row = e.RowIndex < 0 ? null : GridResult.Rows[e.RowIndex].DataBoundItem as SupplierInvoiceDueSummary;
                if (row == null) return;
                // The column is matched by its bound property name, not its column name.
                if (GridResult.Columns[e.ColumnIndex].DataPropertyName == "AmountApplied")
                {
                    // For example, changing the amount from 100 to 60 raises (100, 60, row). By
                    // then the row already holds 60.
                    if (AmountAppliedChanged != null) AmountAppliedChanged(_oldAmount, row.AmountApplied, row);
                }
                else if (ValueChanged != null) ValueChanged(row);
            };
            GridResult.CellDoubleClick += (s, e) => { if (DisplaySupplierInvoiceDue != null) DisplaySupplierInvoiceDue(this, e); };
        }

        public event Action<SupplierInvoiceDueSummary> ValueChanged;
        public event Action<decimal, decimal, SupplierInvoiceDueSummary> AmountAppliedChanged;
        public event EventHandler DisplaySupplierInvoiceDue;

        public SupplierInvoiceDueSummary[] SelectedInvoices
        {
            // Returns the ticked rows in grid order, or an empty array when none are ticked.
            get { return GridResult.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<SupplierInvoiceDueSummary>().Where(i => i.Ticked).ToArray(); }
        }

        public SupplierInvoiceDueSummary SelectedSupplierInvoice { get { return Selected; } }

        public bool CheckAll
        {
            set
            {
                // Sets Ticked on the bound objects themselves rather than through the cells.
                // Refresh then repaints the grid so the tick boxes show the new values.
                foreach (var invoice in GridResult.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<SupplierInvoiceDueSummary>())
                    invoice.Ticked = value;
                GridResult.Refresh();
            }
        }

        /// <summary>
        /// Does nothing when the grid has no Ticked column.
        /// </summary>
        public bool ShowTickBox { set { if (GridResult.Columns.Contains("Ticked")) GridResult.Columns["Ticked"].Visible = value; } }
    }
}
