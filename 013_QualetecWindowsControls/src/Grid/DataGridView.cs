/*
 * Extends DataGridView with a DoubleClicked event, a per-row RowFormatting event and a
 * CellValueChanging event that fires while the user is still typing in a cell. It also saves and
 * restores column layout and sort order in DataGridViewSetting.Default under SettingsKey.
 * LoadComponentSettings first takes a one-time snapshot of the grid's current columns and sort,
 * then applies any saved entries for the key. The header's right-click "Reset Grid" item puts that
 * snapshot back and clears the saved entries, so resetting only restores the layout after
 * LoadComponentSettings has run once. Dispose saves the layout when SaveSettings is set.
 * ColumnInfo and SortedColumn are the serializable records, and MergeColumn copies values between
 * them and the grid's columns by property name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using Qualetec.Windows.Controls.Grid;

namespace Qualetec.Windows.Controls.Grid
{
    public class QualetecDataGridView : DataGridView, ISynchronizeControlInvoke, IPersistComponentSettings
    {
        /// <summary>
        /// Backing store for AutoGenerateColumn, which also writes the same value through to the
        /// base AutoGenerateColumns.
        /// </summary>
        private bool _autoGenerateColumn;
        /// <summary>
        /// Only stored here and used to raise SortEnabled; nothing in this class reads it when
        /// sorting.
        /// </summary>
        private bool _sortEnabled;

        /// <summary>
        /// The editing control whose TextChanged is currently hooked, kept so the handler can be
        /// detached when another editor is shown or the grid is disposed.
        /// </summary>
        private Control _editingControl = null;
        private string _settingKey;
        private bool _saveSettings;

        private ContextMenuStrip _columnHeaderContextMenu;
        private ToolStripMenuItem _resetGridMenu;
        /// <summary>
        /// Layout snapshot from the first LoadComponentSettings call; while it is null,
        /// ApplyDefaultSettings does nothing.
        /// </summary>
        private IList<ColumnInfo> _defaultColumns;
        /// <summary>
        /// Stays null when the grid was unsorted at snapshot time, which makes a reset clear the
        /// sort glyph instead of re-sorting.
        /// </summary>
        private SortedColumn _defaultSortedColumn;

        public event OnDoubleClicked DoubleClicked;
        public event DataGridViewRowFormatingEventHandler RowFormatting;
        public event DataGridViewCellValueChangingEventHandler CellValueChanging;

        /// <summary>
        /// Raised each time EnabledSort is set to true, even if it was already true; never raised
        /// for false.
        /// </summary>
        public event EventHandler SortEnabled;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Assigned as the grid's ContextMenu in InitializeComponent and shown for right-clicks on
        /// cells or empty space; it has no items here.
        /// </summary>
        private ContextMenu grdContextMenu;

        /// <summary>
        /// InitializeComponent must run first because it creates the components container that the
        /// header menu is registered with, so that menu is disposed along with the grid.
        /// </summary>
        public QualetecDataGridView()
        {
            InitializeComponent();
            InitializeColumnHeaderComponent();
            BackgroundColor = SystemColors.Window;
        }
        private void InitializeColumnHeaderComponent()
        {
            _columnHeaderContextMenu = new ContextMenuStrip(components);
            _resetGridMenu = new ToolStripMenuItem("Reset Grid");
            _columnHeaderContextMenu.Items.Add(_resetGridMenu);
            AddHeaderContextMenuHandlers();
        }
        private void AddHeaderContextMenuHandlers()
        {
            _resetGridMenu.Click += _resetGridMenu_Click;
        }
        private void RemoveHeaderContextMenuHandlers()
        {
            _resetGridMenu.Click -= _resetGridMenu_Click;
        }

        public bool AutoGenerateColumn
        {
            get
            {
                return _autoGenerateColumn;
            }
            set
            {
                _autoGenerateColumn = value;
                AutoGenerateColumns = value;
            }
        }

        public bool EnabledSort
        {
            get { return _sortEnabled; }
            set
            {
                _sortEnabled = value;
                if (value)
                {
                    if (SortEnabled != null)
                        SortEnabled(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Hides the base property with new, so only callers holding a QualetecDataGridView
        /// reference go through ControlHelper.SynchronizeContext. The getter reads the captured
        /// local only after that call returns.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataGridViewCell CurrentCell
        {
            get
            {
                DataGridViewCell currentCell = null;
                ControlHelper.SynchronizeContext(delegate(object d)
                                                     {
                                                         currentCell = base.CurrentCell;
                                                     }, null);
                return currentCell;
            }
            set
            {
                ControlHelper.SynchronizeContext(delegate(object cell)
                                                     {
                                                         base.CurrentCell = (DataGridViewCell) cell;
                                                     }, value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SaveSettings
        {
            get
            {
                return _saveSettings;
            }
            set
            {
                _saveSettings = value;
            }
        }
        /// <summary>
        /// Falls back to the control's Name when no key is set or the key is blank, so two unnamed
        /// grids would share one stored layout.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SettingsKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_settingKey))
                    return Name;
                else
                    return _settingKey;
            }
            set
            {
                _settingKey = value;
            }
        }

        /// <summary>
        /// Returns null when nothing is selected; with several rows selected, it returns whichever
        /// comes first in SelectedRows.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewRow SelectedRow
        {
            get
            {
                DataGridViewRow selectedRow = SelectedRows.Cast<DataGridViewRow>().Where(r => r.Selected).FirstOrDefault();
                return selectedRow;
            }
        }

        /// <summary>
        /// Together with VScrollTo, this lets a caller read and restore the vertical scroll range
        /// and position across reloads.
        /// </summary>
        public int MaxVerticalScroll
        {
            get
            {
                return VerticalScrollBar.Maximum;
            }
        }

        /// <summary>
        /// DoubleClicked subscribers run before the base CellDoubleClick event is raised.
        /// </summary>
        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            var handler = DoubleClicked;
            if (handler != null) handler(this, e);

            base.OnCellDoubleClick(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            OnGridMouseUp(e);
        }
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
        }
        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            base.Sort(dataGridViewColumn, direction);
        }

        /// <summary>
        /// Raised after the base pre-paint for every painted row and carries only the row index.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            base.OnRowPrePaint(e);
            if (RowFormatting != null)
                RowFormatting(this, new DataGridViewRowFormatingEventArgs(e.RowIndex));
        }

        /// <summary>
        /// The handler is hooked before the base raises EditingControlShowing. Because it is
        /// removed before being re-added, a reused editing control never gets subscribed twice.
        /// </summary>
        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            SetupOnEditingControlShowing(e);
            base.OnEditingControlShowing(e);
        }
        
        protected virtual void OnCellValueChanging(DataGridViewCellValueChangingEventArgs e)
        {
            if (CellValueChanging != null)
                CellValueChanging(this, e);
        }
        /// <summary>
        /// RowIndex -1 means the header row; the cell menu path in OnGridMouseUp ignores header
        /// hits, so only one menu opens.
        /// </summary>
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button == MouseButtons.Right)
            {
                if (e.RowIndex == -1)
                {
                    // Header Column Context Menu
                    DisplayGridColumnHeaderContextMenu();
                }
            }
        }
        /// <summary>
        /// BeginUpdate and EndUpdate are meant to bracket bulk changes in pairs, both routed
        /// through ControlHelper with this grid as the target.
        /// </summary>
        public void BeginUpdate()
        {
            ControlHelper.SynchronizeContext((control) =>
                ControlHelper.SuspendDrawing(control as Control) , this);
        }
        public void EndUpdate()
        {
            ControlHelper.SynchronizeContext((control) =>
                ControlHelper.ResumeDrawing(control as Control), this);
        }
        /// <summary>
        /// Clears the selection even when the grid is empty, and selects row 0 without moving
        /// CurrentCell.
        /// </summary>
        public void SelectFirstRow()
        {
            ClearSelection();
            if (RowCount > 0)
            {
                var dataGridViewRow = Rows[0];
                dataGridViewRow.Selected = true;
            }
        }

        /// <summary>
        /// Saved entries are matched to columns by their Index and applied in ascending
        /// DisplayIndex order. For saved {Index 0, Display 2}, {1, 0}, {2, 1}, column 1 gets
        /// display 0, then column 2 gets 1, then column 0 gets 2. Index itself is read-only on
        /// DataGridViewColumn, so MergeColumn skips it. A saved Index beyond the current column
        /// count throws.
        /// </summary>
        public void LoadComponentSettings()
        {
            LoadDefaultSettings();
            if (DataGridViewSetting.Default.Columns.ContainsKey(SettingsKey))
            {
                var columnInfos = DataGridViewSetting.Default.Columns[SettingsKey];
                if (columnInfos != null)
                {
                    var columnInfos1 = columnInfos.OrderBy(c => c.DisplayIndex);
                    foreach (ColumnInfo columnInfo in columnInfos1)
                    {
                        MergeColumn(columnInfo, Columns[columnInfo.Index]);
                    }
                }
                if (DataGridViewSetting.Default.SortedColumns.ContainsKey(SettingsKey))
                {
                    SortedColumn sortedColumn = DataGridViewSetting.Default.SortedColumns[SettingsKey];
                    if (sortedColumn != null)
                    {
                        // The saved DisplayIndex is used as the position in Columns.
                        // SortOrder.Ascending maps to ascending, and any other value maps to
                        // descending.
                        DataGridViewColumn column = Columns[sortedColumn.Column.DisplayIndex];
                        Sort(column, sortedColumn.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                    }
                }


            }

            
        }
        /// <summary>
        /// Every column is saved, including hidden ones. When the grid is unsorted, null is written
        /// for the sort entry, which overwrites any earlier sort for this key.
        /// </summary>
        public void SaveComponentSettings()
        {
            var columnInfos = new List<ColumnInfo>();
            var dataGridViewColumns = Columns.Cast<DataGridViewColumn>();

            foreach (DataGridViewColumn dataGridViewColumn in dataGridViewColumns)
            {
                var columnInfo = new ColumnInfo();
                MergeColumn(dataGridViewColumn, columnInfo);
                columnInfos.Add(columnInfo);
            }

            SortedColumn sortedColumn = null;
            if (SortedColumn != null)
            {
                var columnInfo = new ColumnInfo();
                MergeColumn(SortedColumn, columnInfo);
                sortedColumn = new SortedColumn { Column = columnInfo, SortOrder = SortOrder };
            }

            DataGridViewSetting.Default.Columns[SettingsKey] = columnInfos;
            DataGridViewSetting.Default.SortedColumns[SettingsKey] = sortedColumn; 
            DataGridViewSetting.Default.Save();
        }
        /// <summary>
        /// Resets the whole DataGridViewSetting.Default object rather than just the entries under
        /// SettingsKey, and leaves the grid's current layout unchanged.
        /// </summary>
        public void ResetComponentSettings()
        {
            DataGridViewSetting.Default.Reset();
        }

        /// <summary>
        /// Ignored while the scrollbar is hidden; ScrollBar.Value throws
        /// ArgumentOutOfRangeException for a position outside Minimum..Maximum.
        /// </summary>
        public void VScrollTo(int position)
        {
            if (VerticalScrollBar.Visible)
            {
                VerticalScrollBar.Value = position;
            }
        }

        /// <summary>
        /// Only a hit on a cell or on empty grid area opens the cell menu; hits on headers,
        /// scrollbars and other areas return early.
        /// </summary>
        private void OnGridMouseUp(MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitInfo = HitTest(e.X, e.Y);
                var hitType = hitInfo.Type;
                switch (hitType)
                {
                    case DataGridViewHitTestType.None:
                    case DataGridViewHitTestType.Cell:
                        break;
                    default:
                        return;
                }
                DisplayGridCellContextMenu(hitInfo);
            }
        }

        private void DisplayGridCellContextMenu(DataGridView.HitTestInfo hitInfo)
        {
            // Uses the current cursor position converted to client coordinates instead of the
            // hit-test location.
            Point customLocation = PointToClient(Cursor.Position);
            ContextMenu.Show(this, customLocation);
        }

        private void DisplayGridColumnHeaderContextMenu()
        {
            Point customLocation = PointToClient(Cursor.Position);
            _columnHeaderContextMenu.Show(this, customLocation);
        }

        /// <summary>
        /// Detaching from the previous editor before storing the new one ensures only one editor at
        /// a time raises CellValueChanging.
        /// </summary>
        private void SetupOnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            RemoveEditingControlHandler();
            _editingControl = e.Control;
            AddEditingControlHandler();
        }
        private void AddEditingControlHandler()
        {
            if (_editingControl != null)
            {
                _editingControl.TextChanged += _editingControl_TextChanged;
            }
        }
        private void RemoveEditingControlHandler()
        {
            if (_editingControl != null)
            {
                _editingControl.TextChanged -= _editingControl_TextChanged;
            }
        }
        /// <summary>
        /// Compares the cell's committed formatted value with the editor's live formatted value on
        /// each keystroke. With old "5", typing "6" raises the event with old "5" and new "56";
        /// deleting back to "5" raises nothing on that keystroke. When old is null, the event fires
        /// only if the new value is non-null. The column comes from CurrentCell and the row from
        /// EditingControlRowIndex.
        /// </summary>
        private void _editingControl_TextChanged(object sender, EventArgs e)
        {
            var dataGridViewEditingControl = _editingControl as IDataGridViewEditingControl;
            var oldValue = dataGridViewEditingControl.EditingControlDataGridView.CurrentCell.FormattedValue;
            var newValue = dataGridViewEditingControl.EditingControlFormattedValue;

            if (oldValue != null)
            {
                if (!oldValue.Equals(newValue))
                    OnCellValueChanging(new DataGridViewCellValueChangingEventArgs(
                        dataGridViewEditingControl.EditingControlDataGridView.CurrentCell.ColumnIndex,
                        dataGridViewEditingControl.EditingControlRowIndex, oldValue, newValue));
            }
            else
            {
                if (newValue != null)
                {
                    if (!newValue.Equals(oldValue))
                        OnCellValueChanging(new DataGridViewCellValueChangingEventArgs(
                            dataGridViewEditingControl.EditingControlDataGridView.CurrentCell.ColumnIndex,
                            dataGridViewEditingControl.EditingControlRowIndex, oldValue, newValue));
                }
            }
        }
        private void _resetGridMenu_Click(object sender, EventArgs e)
        {
            ResetGrid();
        }

        /// <summary>
        /// Restores the snapshot first, then nulls both stored entries for this key and saves. The
        /// save happens only when a column entry for the key already exists.
        /// </summary>
        private void ResetGrid()
        {
            ApplyDefaultSettings();
            if (DataGridViewSetting.Default.Columns.ContainsKey(SettingsKey))
            {
                DataGridViewSetting.Default.Columns[SettingsKey] = null;
                if (DataGridViewSetting.Default.SortedColumns.ContainsKey(SettingsKey))
                    DataGridViewSetting.Default.SortedColumns[SettingsKey] = null;
                DataGridViewSetting.Default.Save();
            }
        }
        /// <summary>
        /// Returns early once a snapshot exists, so the snapshot reflects the columns as they were
        /// at the first load, before any saved layout is merged in.
        /// </summary>
        private void LoadDefaultSettings()
        {
            if (_defaultColumns != null)
                return;
            _defaultColumns = new List<ColumnInfo>(ColumnCount);

            foreach (DataGridViewColumn dataGridViewColumn in Columns)
            {
                var columnInfo = new ColumnInfo();
                MergeColumn(dataGridViewColumn, columnInfo);
                _defaultColumns.Add(columnInfo);
            }
            if (SortedColumn != null)
            {
                var sortedColumn = new SortedColumn();
                var columnInfo = new ColumnInfo();

                MergeColumn(SortedColumn, columnInfo);

                sortedColumn.Column = columnInfo;
                sortedColumn.SortOrder = SortOrder;
                _defaultSortedColumn = sortedColumn;
            }
        }
        /// <summary>
        /// Applies the snapshot in ascending DisplayIndex order, looking up each column by that
        /// DisplayIndex as its position in Columns.
        /// </summary>
        private void ApplyDefaultSettings()
        {
            if (_defaultColumns != null)
            {
                var defColumns = _defaultColumns.OrderBy(c => c.DisplayIndex);

                foreach (ColumnInfo columnInfo in defColumns)
                {
                    MergeColumn(columnInfo, Columns[columnInfo.DisplayIndex]);
                }
                if (_defaultSortedColumn != null)
                {
                    DataGridViewColumn column = Columns[_defaultSortedColumn.Column.DisplayIndex];
                    Sort(column, _defaultSortedColumn.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                }
                else
                {
                    // Reset the header glyph.
                    if (SortedColumn != null)
                    {
                        var sortedColumn = SortedColumn;
                        // Switching SortMode away and back leaves the column sortable by header
                        // click, as it was before the reset.
                        sortedColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                        sortedColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                }
            }
        }
        
        /// <summary>
        /// Uses TypeDescriptor to copy every writable destination property that has a same-named
        /// property on the source. Values are not type-checked, so a mismatched type makes SetValue
        /// throw. From ColumnInfo to a column, this sets DisplayIndex, Width, Visible, ReadOnly and
        /// FillWeight, and skips the read-only Index.
        /// </summary>
        private void MergeColumn<TSource, TDestination>(TSource source, TDestination destination)
        {
            PropertyDescriptorCollection sourceProperties = TypeDescriptor.GetProperties(source);
            PropertyDescriptorCollection destinationProperties = TypeDescriptor.GetProperties(destination);

            foreach (PropertyDescriptor destinationProperty in destinationProperties)
            {
                if (!destinationProperty.IsReadOnly)
                {
                    PropertyDescriptor sourceProperty = sourceProperties[destinationProperty.Name];
                    if (sourceProperty != null)
                        destinationProperty.SetValue(destination, sourceProperty.GetValue(source));
                }
            }
        }

        /// <summary>
        /// Handlers are detached before saving, and any exception from SaveComponentSettings is
        /// swallowed so disposal of components and the base always continues.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveHeaderContextMenuHandlers();
                RemoveEditingControlHandler();
                try
                {
                    if (SaveSettings)
                    {
                        SaveComponentSettings();
                    }
                }
                catch (Exception)
                {
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grdContextMenu = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grdContextMenu
            // 
            this.grdContextMenu.Name = "grdContextMenu";
            // 
            // grid
            // 
            this.ContextMenu = this.grdContextMenu;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Explicit interface members that forward to Control's own SuspendLayout and ResumeLayout.
        /// </summary>
        void ISynchronizeControlInvoke.SuspendLayout() { SuspendLayout(); }
        void ISynchronizeControlInvoke.ResumeLayout() { ResumeLayout(); }
    }

    /// <summary>
    /// Property names match DataGridViewColumn on purpose, because MergeColumn pairs properties by
    /// name in both directions.
    /// </summary>
    [Serializable]
    public sealed class ColumnInfo
    {
        public int Index { get; set; }
        public int DisplayIndex { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public bool ReadOnly { get; set; }
        public float FillWeight { get; set; }
    }

    /// <summary>
    /// Stored per SettingsKey. Column holds a full ColumnInfo, but only its DisplayIndex is read
    /// when the sort is restored.
    /// </summary>
    [Serializable]
    public sealed class SortedColumn
    {
        public ColumnInfo Column { get; set; }
        public SortOrder SortOrder { get; set; }
    }

    /// <summary>
    /// Column and row indices are inherited from DataGridViewCellEventArgs; OldValue is the
    /// committed formatted value and NewValue is the editor's current one.
    /// </summary>
    public class DataGridViewCellValueChangingEventArgs : DataGridViewCellEventArgs
    {
        public DataGridViewCellValueChangingEventArgs(int columnIndex, int rowIndex, object oldValue, object newValue)
            : base(columnIndex, rowIndex)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
}
