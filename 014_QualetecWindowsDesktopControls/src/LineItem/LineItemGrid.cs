/*
 * Wraps a data grid of line items with a fixed set of columns, plus a panel of four move buttons
 * docked to its right, and turns button clicks, the menu item, selection and tick changes into
 * events for whoever drives it. The items live in one AsyncBindingList that CreateSource binds. A
 * load is bracketed by BeginDataBinding and EndDataBinding, which set IsBinding so that selection
 * and cell changes made meanwhile are not passed on; EndDataBinding then reorders the list by
 * Sequence. Write-only properties show, hide, enable or unlock columns and buttons. The menu item
 * and the controller exist only once Setup has run.
 */
namespace Qualetec.Windows.Desktop.Controls.LineItem
{
    using Qualetec.DorlaBex.Service.Common.DTO;
    using Qualetec.Windows.Controls;
    using Qualetec.Windows.Controls.Grid;
    using Qualetec.Windows.Desktop.Controls.LineItem.Controllers;
    using Qualetec.Windows.View.LineItem;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// The line items of a quote, work order, invoice, order, bill or template, in their sequence.
    /// Beside the grid are the Top, Up, Down and Bottom buttons that move the selected lines; its
    /// menu adds a text heading. Lines can be ticked (Tick column, all at once from the header box)
    /// and, where allowed, their received quantity typed in (the receive screen sends it on Save). Setup,
    /// run once the grid is on its form, creates the LineItemGridController.
    /// </summary>
    public class LineItemGrid : QualetecGrid, ILineItemGrid
    {
        private readonly QualetecDataGridView _grid;
        private readonly CheckBox _tickAll;
        private readonly FlowLayoutPanel _movePanel;
        private readonly Button _top, _up, _down, _bottom;
        private readonly DataGridViewTextBoxColumn _unitSell, _unitCost, _discount, _received;
        private LineItemGridController _controller;
        /// <summary>
        /// Set while OnTickCellValueChanged runs, so that tick changes it makes itself do not call
        /// it again.
        /// </summary>
        private bool _tickChanging;

        public event EventHandler SelectionChanged;
        public event Action<LineItem> LineItemChanged;
        public event EventHandler AddTextHeading;
        public event EventHandler MoveUp;
        public event EventHandler MoveDown;
        public event EventHandler MoveTop;
        public event EventHandler MoveBottom;

        public LineItemGrid()
        {
            _grid = new QualetecDataGridView
            {
                Name = "grdLineItem", Dock = DockStyle.Fill, AutoGenerateColumn = false, AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = System.Drawing.SystemColors.Window, EditMode = DataGridViewEditMode.EditOnEnter
            };
            // Hidden until DisplayTick is set, and bound to each item's Ticked flag, which
            // TickedLineItems reads.
            Tick = new DataGridViewCheckBoxColumn { Name = "Tick", DataPropertyName = "Ticked", HeaderText = "", Width = 30, Visible = false };
            _unitSell = Column("UnitSell", "Price", "N2");
            _unitCost = Column("UnitCost", "Cost", "N2");
            _discount = Column("Discount", "Discount", "N2");
            _received = Column("QtyReceived", "Received", "N2");
            _unitCost.Visible = _discount.Visible = _received.Visible = false;
            var description = Column("ProductDescription", "Description", null);
            description.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _grid.Columns.AddRange(new DataGridViewColumn[]
            {
                Tick, Column("ProductCode", "Code", null), description, Column("Quantity", "Qty", "N2"), Column("Unit", "Unit", null),
                _unitSell, _unitCost, _discount, Column("TaxAmount", "Tax", "N2"), _received
            });
            // Placed inside the grid at (8, 4), over the header of the first column, which is the
            // 30-wide Tick column, so it works as a tick-all box in that header.
            _tickAll = new CheckBox { Location = new System.Drawing.Point(8, 4), Size = new System.Drawing.Size(15, 14), Visible = false };
            _grid.Controls.Add(_tickAll);

            _movePanel = new FlowLayoutPanel { Dock = DockStyle.Right, Width = 70, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            _top = MoveButton("Top", (s, e) => Raise(MoveTop));
            _up = MoveButton("Up", (s, e) => Raise(MoveUp));
            _down = MoveButton("Down", (s, e) => Raise(MoveDown));
            _bottom = MoveButton("Bottom", (s, e) => Raise(MoveBottom));

            Controls.Add(_movePanel);
            Controls.Add(_grid);
            // WinForms docks controls from the back of the z-order forward; bringing the Fill grid
            // to the front makes it dock last, so it takes only the space the right-hand panel
            // leaves.
            _grid.BringToFront();
            GridResult = _grid;

            _grid.SelectionChanged += (s, e) =>
            {
                if (!IsBinding) Raise(SelectionChanged);
            };
            _grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // A check box cell commits its value only when the cell is left; committing on the
                // first dirty change makes CellValueChanged fire as soon as a tick is clicked.
                if (_grid.IsCurrentCellDirty) _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _grid.CellValueChanged += Grid_CellValueChanged;
            _tickAll.CheckedChanged += (s, e) => OnAllTickValueChanged();
        }

        protected DataGridViewCheckBoxColumn Tick { get; private set; }

        protected bool TickHeaderTicked
        {
            get { return _tickAll.Checked; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string GridName
        {
            get { return _grid.Name; }
            set { _grid.Name = value; }
        }

        [Browsable(false)]
        public bool IsBinding { get; private set; }

        [Browsable(false)]
        public LineItem SelectedLineItem
        {
            // Null when there is no current row; otherwise the base class's SelectedRecord, which
            // is also null if it is not a LineItem.
            get { return _grid.CurrentRow == null ? null : SelectedRecord as LineItem; }
        }

        [Browsable(false)]
        public IEnumerable<LineItem> SelectedLineItems
        {
            // Ordered by row index, not by the order the rows were picked: picking rows 5 then 2
            // puts the item at row 2 first. Each read builds a new list.
            get { return _grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => (LineItem)r.DataBoundItem).ToList(); }
        }

        [Browsable(false)]
        public IEnumerable<LineItem> TickedLineItems
        {
            get { return LineItems.Where(l => l.Ticked).ToList(); }
        }

        [Browsable(false)]
        public IEnumerable<LineItem> LineItems
        {
            // Calls CreateSource, so reading this on an unbound grid binds a new empty list; the
            // result is a copy, and changing it leaves the grid alone.
            get { return CreateSource().ToList(); }
        }

        public Guid CurrentRow
        {
            set
            {
                // The presenters set it from their load thread; the rows are read on the grid's own.
                ControlHelper.SynchronizeContext(s =>
                {
                    // Matches on LineItem.Id; when no row has the id, nothing changes, including
                    // the old selection.
                    var row = _grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((LineItem)r.DataBoundItem).Id == value);
                    if (row != null)
                    {
                        _grid.ClearSelection();
                        // WinForms refuses an invisible current cell, and the first cell belongs
                        // to the Tick column, which is hidden unless DisplayTick is on, so the
                        // first visible cell is used.
                        _grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                        row.Selected = true;
                    }
                }, null);
            }
        }

        public bool AllowEditReceivedItem
        {
            // The column is built read-only; only a true value here lets the received quantity be
            // typed in.
            set { _received.ReadOnly = !value; }
        }

        public bool IsCostLineItem
        {
            set
            {
                _unitCost.Visible = value;
                _unitSell.Visible = !value;
            }
        }

        public bool DisplayTick
        {
            set { Tick.Visible = _tickAll.Visible = value; }
        }

        public bool DisplayReceive
        {
            set { _received.Visible = value; }
        }

        public bool DisplayUpAndDown
        {
            set { _movePanel.Visible = value; }
        }

        public bool DisplayDiscount
        {
            set { _discount.Visible = value; }
        }

        public string ReceiveCaption
        {
            set { _received.HeaderText = value; }
        }

        public bool AllowMoveTop
        {
            // The move buttons start disabled (see MoveButton); these setters are what enable
            // them.
            set { _top.Enabled = value; }
        }

        public bool AllowMoveUp
        {
            set { _up.Enabled = value; }
        }

        public bool AllowMoveDown
        {
            set { _down.Enabled = value; }
        }

        public bool AllowMoveBottom
        {
            set { _bottom.Enabled = value; }
        }

        public AsyncBindingList<LineItem> CreateSource()
        {
            // Reuses the list that is already bound; if DataSource is null or any other kind of
            // object, a new list is made and bound in its place, so every caller works on the same
            // list.
            var source = _grid.DataSource as AsyncBindingList<LineItem>;
            if (source == null)
            {
                source = new AsyncBindingList<LineItem>(_grid);
                _grid.DataSource = source;
            }
            return source;
        }

        public override void Setup()
        {
            base.Setup();
            _grid.ContextMenu.MenuItems.Add(new MenuItem("Add Text Heading", (s, e) => Raise(AddTextHeading)));
            if (_controller == null)
                _controller = new LineItemGridController(this);
        }

        public void BeginDataBinding()
        {
            // IsBinding is raised before BeginUpdate, so events from the load are held back from
            // the start.
            IsBinding = true;
            _grid.BeginUpdate();
        }

        public void EndDataBinding()
        {
            // The reorder goes through the same context helper as the CurrentRow setter; IsBinding
            // is cleared last, after EndUpdate.
            ControlHelper.SynchronizeContext(s => ShowInSequence(), null);
            _grid.EndUpdate();
            IsBinding = false;
        }

        /// <summary>
        /// Puts the lines in their Sequence order: the server hands them over, and back from a move, in any order.
        /// </summary>
        private void ShowInSequence()
        {
            var source = CreateSource();
            // OrderBy keeps items with equal Sequence values in their current order; sequences 3,
            // 1, 2 come out as 1, 2, 3.
            var lines = source.OrderBy(l => l.Sequence).ToList();
            if (lines.SequenceEqual(source))
                return;
            // With list-changed events off, the Clear and each Add do not refresh the grid one by
            // one; ResetBindings below then refreshes it once.
            source.RaiseListChangedEvents = false;
            source.Clear();
            lines.ForEach(source.Add);
            source.RaiseListChangedEvents = true;
            source.ResetBindings();
        }

        /// <summary>
        /// Runs after the user ticked or unticked a line.
        /// </summary>
        protected virtual void OnTickCellValueChanged(DataGridViewCellValueEventArgs args)
        {
        }

        /// <summary>
        /// Runs after the header box was ticked or unticked: every line takes its state.
        /// </summary>
        protected virtual void OnAllTickValueChanged()
        {
            // Each cell set here raises CellValueChanged, so OnTickCellValueChanged runs once per
            // row, except while IsBinding is true.
            foreach (DataGridViewRow row in _grid.Rows)
                row.Cells[Tick.Index].Value = TickHeaderTicked;
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row; changes made during a load, or from inside the tick
            // hook, are ignored.
            if (e.RowIndex < 0 || IsBinding || _tickChanging) return;
            // Only the Tick column reaches a hook; changes in any other column, the received
            // quantity among them, stop here.
            if (e.ColumnIndex == Tick.Index)
            {
                try
                {
                    _tickChanging = true;
                    // The finally clears the flag even if an override throws, so later ticks still
                    // get through.
                    OnTickCellValueChanged(new DataGridViewCellValueEventArgs(e.ColumnIndex, e.RowIndex));
                }
                finally
                {
                    _tickChanging = false;
                }
            }
        }

        private DataGridViewTextBoxColumn Column(string name, string header, string format)
        {
            var column = new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = header, ReadOnly = true };
            if (format != null)
            {
                // A format is given only for numbers, which are right-aligned; N2 shows two
                // decimals, so 1234.5 reads 1,234.50 in an English culture.
                column.DefaultCellStyle.Format = format;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
            return column;
        }

        private Button MoveButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Width = 64, Enabled = false };
            button.Click += click;
            _movePanel.Controls.Add(button);
            return button;
        }

        private void Raise(EventHandler handler)
        {
            // An event with no handlers is null, and raising it is then skipped.
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
