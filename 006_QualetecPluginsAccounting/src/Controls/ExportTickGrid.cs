/*
 * Gives the export lists a grid with a tick column and a header box that ticks or unticks every
 * row. The constructor puts the tick column first and then adds the given text columns as
 * read-only. Setup hands the grid to the QualetecGrid base and hooks the header box. CreateSource
 * binds a new AsyncBindingList of T to the grid. The Ticked property reads the tick cells to find
 * the chosen records, and Untick clears them. Each subclass picks its columns and wraps these
 * protected members under names for its own record type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// A grid of records to export, each with a tick box bound to its Ticked member and a box in
    /// the header corner that ticks or unticks them all.
    /// </summary>
    public abstract class ExportTickGrid<T> : QualetecGrid where T : class
    {
        /// <summary>
        /// The inner grid that holds the rows; Setup passes it to the base as GridResult.
        /// </summary>
        private readonly QualetecDataGridView _grid = new QualetecDataGridView();
        /// <summary>
        /// The header corner box, placed at (10,4) so that it sits over the tick column's blank
        /// header.
        /// </summary>
        private readonly CheckBox _chkTick = new CheckBox { AutoSize = true, Location = new System.Drawing.Point(10, 4) };
        private readonly DataGridViewCheckBoxColumn _tick = new DataGridViewCheckBoxColumn
            { DataPropertyName = "Ticked", HeaderText = "", Name = "Tick", Width = 30, Resizable = DataGridViewTriState.False };

        /// <summary>
        /// Every column passed in is made read-only, so the tick column is the only one the user
        /// can edit.
        /// </summary>
        protected ExportTickGrid(params DataGridViewColumn[] columns)
        {
            _grid.AllowUserToAddRows = _grid.AllowUserToDeleteRows = _grid.RowHeadersVisible = false;
            _grid.AutoGenerateColumn = false;
            _grid.Dock = DockStyle.Fill;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.Columns.Add(_tick);
            foreach (DataGridViewColumn column in columns)
            {
                column.ReadOnly = true;
                _grid.Columns.Add(column);
            }
            Controls.Add(_chkTick);
            Controls.Add(_grid);
            // Index 0 puts the box in front, so it is drawn over the grid instead of hidden under
            // it.
            Controls.SetChildIndex(_chkTick, 0);
            // All of QualetecGrid's add, edit, view and delete actions and their buttons and
            // footer are turned off; the tick column is the only user action.
            AllowAdd = AllowDelete = AllowEdit = AllowView = false;
            DisplayAddButton = DisplayButtons = DisplayCloseButton = DisplayDeleteButton = DisplayEditButton = DisplayFooter = DisplayViewButton = false;
        }

        /// <summary>
        /// The column's Name is the property name. Example: Column("CustomerName", "Customer",
        /// true) makes a column that fills the leftover width.
        /// </summary>
        protected static DataGridViewTextBoxColumn Column(string property, string header, bool fill = false)
        {
            return new DataGridViewTextBoxColumn
            {
                DataPropertyName = property, HeaderText = header, Name = property,
                AutoSizeMode = fill ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.NotSet
            };
        }

        public override void Setup()
        {
            // GridResult is assigned before base.Setup, so the base can find the inner grid while
            // it sets up.
            GridResult = _grid;
            _chkTick.CheckedChanged += chkTick_CheckedChanged;
            base.Setup();
        }

        /// <summary>
        /// Each call makes a new list and binds it to the grid, so any earlier list is no longer
        /// shown.
        /// </summary>
        public AsyncBindingList<T> CreateSource()
        {
            var source = new AsyncBindingList<T>(_grid);
            _grid.DataSource = source;
            return source;
        }

        protected IEnumerable<T> Ticked
        {
            get
            {
                // Only cells whose value is a boxed true count; false, null and unset cells are
                // skipped. A row whose bound item is not a T adds null. ToList takes a copy, so
                // later ticks do not change a result already returned.
                return _grid.Rows.Cast<DataGridViewRow>().Where(r => true.Equals(r.Cells[_tick.Index].Value))
                            .Select(r => r.DataBoundItem as T).ToList();
            }
        }

        protected void Untick()
        {
            // If the header box was ticked, unchecking it raises CheckedChanged, which writes
            // false to every row a second time.
            foreach (DataGridViewRow row in _grid.Rows)
                row.Cells[_tick.Index].Value = false;
            _chkTick.Checked = false;
        }

        /// <summary>
        /// The header box sets every row to its own state; ticking single rows does not change the
        /// header box.
        /// </summary>
        private void chkTick_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _grid.Rows)
                row.Cells[_tick.Index].Value = _chkTick.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _chkTick.CheckedChanged -= chkTick_CheckedChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Invoice summaries with number, date, customer and total, where the customer column fills the
    /// leftover width.
    /// </summary>
    public class ExportInvoiceGrid : ExportTickGrid<InvoiceSummary>
    {
        public ExportInvoiceGrid()
            : base(Column("InvoiceNumber", "Invoice no."), Column("InvoiceDate", "Date"),
                   Column("CustomerName", "Customer", true), Column("TotalDue", "Total"))
        {
        }

        /// <summary>
        /// A public, typed view of the protected Ticked and Untick members, for code outside the
        /// grid.
        /// </summary>
        public IEnumerable<InvoiceSummary> TickedInvoices { get { return Ticked; } }

        public void UntickInvoices()
        {
            Untick();
        }
    }

    public class ExportSupplierGrid : ExportTickGrid<Supplier>
    {
        /// <summary>
        /// Suppliers with code, name, phone and mobile, where the name column fills the leftover
        /// width.
        /// </summary>
        public ExportSupplierGrid()
            : base(Column("SupplierCode", "Code"), Column("CompanyName", "Name", true),
                   Column("WorkPhone", "Phone"), Column("Mobile", "Mobile"))
        {
        }

        public IEnumerable<Supplier> TickedSuppliers { get { return Ticked; } }

        public void UntickSuppliers()
        {
            Untick();
        }
    }

    public class ExportSupplierInvoiceGrid : ExportTickGrid<SupplierInvoiceSummary>
    {
        /// <summary>
        /// Supplier invoice summaries with number, date, supplier and total, where the supplier
        /// column fills the leftover width.
        /// </summary>
        public ExportSupplierInvoiceGrid()
            : base(Column("SupplierInvoiceNumber", "Invoice no."), Column("SupplierInvoiceDate", "Date"),
                   Column("Supplier", "Supplier", true), Column("TotalDue", "Total"))
        {
        }

        public IEnumerable<SupplierInvoiceSummary> TickedSupplierInvoices { get { return Ticked; } }

        public void UntickSupplierInvoices()
        {
            Untick();
        }
    }
}
