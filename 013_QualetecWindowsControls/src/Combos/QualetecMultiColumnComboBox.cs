/*
 * Builds a combo box from a text box, a drop-down button and a separate popup form that holds a
 * read-only, single-row-select grid; the grid rows are both the record store and the selection
 * source. Typing runs an exact, case-insensitive search on the display column and selects the
 * matching row, while clicking a row copies its display value into the text and hides the popup.
 * SelectedValue looks rows up by the ValueMember property through reflection. Two flags coordinate
 * everything: _textSetting stops the control's own text writes from starting a search, and
 * _binding mutes searching, dropping down and SelectedIndexChanged between BeginBinding and
 * EndBinding. EndBinding then reapplies the last assigned SelectedValue once rows exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Editor;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Controls.Properties;
using Qualetec.Windows.Validator;
using System.Runtime.InteropServices;

namespace Qualetec.Windows.Controls.Combos
{
    /// <summary>
    /// The grid is never added to this control's Controls collection; it lives inside the popup
    /// form, so this class creates, wires and disposes both itself.
    /// </summary>
    public class QualetecMultiColumnComboBox : UserControl, ISynchronizeControlInvoke, ISynchronizeInvoke, IListControl
    {
        #region Fields Declaration
        /// <summary>
        /// Created in the constructor and hosted in the popup; its Rows collection is the index
        /// space for SelectedIndex, SelectedItem and SelectedValue.
        /// </summary>
        private QualetecDataGridView _grid;
        private PopupForm _listContainer;
        /// <summary>
        /// True only while the control writes its own text, so textBox1_TextChanged skips the
        /// search; every writer resets it in a finally block.
        /// </summary>
        private bool _textSetting;
        private bool _autoComplete;
        private bool _sortEnabled;
        /// <summary>
        /// Set by BeginBinding and cleared by EndBinding; while it is true, SearchItem returns at
        /// once, the button does not open the popup and SelectedIndexChanged is not raised.
        /// </summary>
        private bool _binding;
        /// <summary>
        /// Holds the last value given to the SelectedValue setter even when no row matched, so
        /// EndBinding can apply it again after the rows are loaded.
        /// </summary>
        private object _selectedValue;
        private CurrencyManager _currencyManager;
        private IDisposable _autoCompleteObserver;
        private string _validationMessage;
        private System.Windows.Forms.Button btn;
        private RequiredFieldMultiColumnListValidator fieldValidator;
        private QualetecTextBox textBox1;
        private Qualetec.Windows.Controls.Panel.QualetecTableLayoutPanel qualetecTableLayoutPanel1;
        private int _dropDownHeight = 100;
        private int _dropDownWidth = 150;
        /// <summary>
        /// -1 means no selection; at -1 SelectedItem and SelectedValue return null.
        /// </summary>
        private int _selectedIndex = -1;
        private bool _useDefaultDropDownWidth = true;
        private int _maximumDropDownItems = 8;
        /// <summary>
        /// Read by SetupValidator to decide whether the validator runs.
        /// </summary>
        private bool _requiredField { get; set; }
        private IContainer components = null;
        #endregion

        #region Events

        /// <summary>
        /// Used once, in OnLoad, on the text box's window handle.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);
        /// <summary>
        /// Raised from textBox1_TextChanged after any search, with the inner text box as sender,
        /// including for text the control writes itself; nothing is raised while binding because
        /// that handler is detached then.
        /// </summary>
        public event EventHandler TextChanged;
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region CTor
        /// <summary>
        /// InitializeComponent must run before InitGrid, because InitPopup subscribes to events on
        /// btn and textBox1, which it creates.
        /// </summary>
        public QualetecMultiColumnComboBox()
        {
            InitializeComponent();
            InitGrid();
        }

        /// <summary>
        /// Automatic column generation is off, so callers must add the grid columns through
        /// GridControl; SearchItem only searches when a column named after DisplayMember exists. At
        /// this point Width is the designer size of 200, so the drop-down width becomes 200 * 8 =
        /// 1600 until DropDownWidth is set.
        /// </summary>
        private void InitGrid()
        {
            _grid = new QualetecDataGridView();
            _grid.AutoGenerateColumn = false;
            _dropDownWidth = Width * MaximumDropDownItems;
            if (!DesignMode)
                InitPopup();
        }
        #endregion
        
        #region Public properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return textBox1.Text;
            }
            set
            {
                textBox1.Text = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            // Stores the index before the grid check, then selects the row or clears the
            // selection; it neither raises SelectedIndexChanged nor changes the text. A
            // non-negative value must be below Rows.Count when rows exist, or the row indexer
            // throws.
            set
            {
                _selectedIndex = value;
                if(_grid == null)
                    return;

                var rc = _grid.Rows;
                if (value > -1)
                {
                    if (rc.Count > 0)
                    {
                        var row = _grid.Rows[value] as DataGridViewRow;
                        row.Selected = true;
                    }
                }
                else _grid.ClearSelection();
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            // Reads the ValueMember property by reflection from the selected row's bound item;
            // returns null when nothing is selected, ValueMember is blank or the item has no such
            // property.
            get
            {
                if (SelectedIndex > -1 && !string.IsNullOrWhiteSpace(ValueMember))
                {
                    var row = _grid.Rows[SelectedIndex];
                    var property = row.DataBoundItem.GetType().GetProperty(ValueMember);
                    if (property != null)
                        return property.GetValue(row.DataBoundItem, null);
                }
                return null;
            }
            // Stores the value before looking it up; if no row matches, the current selection
            // stays as it is, but EndBinding will try the stored value again.
            set
            {
                _selectedValue = value;
                ValueSetter(value);
            }
        }

        [Browsable(false)]
        public object SelectedItem
        {
            get
            {
                if (SelectedIndex > -1)
                {
                    var item = _grid.Rows[SelectedIndex] as DataGridViewRow;
                    if(item!=null)
                    return item.DataBoundItem;
                }
                return null;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get
            {
                return _grid.DataSource;
            }     
            // Assigns the grid source first, then re-resolves the CurrencyManager for it; the
            // autocomplete list is not rebuilt here but by the AutoComplete setter or EndBinding.
            set 
            {
                _grid.DataSource = value;
                SetupDatasource();
            }
        }
        
        /// <summary>
        /// Applied to the popup only in OnLoad, through SetupHeight.
        /// </summary>
        public int DropDownHeight
        {
            get
            {
                return _dropDownHeight;
            }
            set
            {
                _dropDownHeight = value;
            }
        }

        /// <summary>
        /// Read only in OnLoad, and only when UseDefaultDropDownWidth is false; otherwise the popup
        /// takes this control's width.
        /// </summary>
        public int DropDownWidth
        {
            get
            {
                return _dropDownWidth;
            }
            set
            {
                _dropDownWidth = value;
            }
        }

        [Description("The maximum number of items to display")]
        [DefaultValue(8)]
        public int MaximumDropDownItems
        {
            get
            {
                return _maximumDropDownItems;
            }
            set
            {
                _maximumDropDownItems = value;
            }
        }
        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        [DefaultValue(false)]
        public bool AutoComplete
        {
            get
            {
                return _autoComplete;
            }
            // Turning it on replaces the custom source with a new empty collection and fills it
            // from the current DataSource, so DataSource and DisplayMember should be set first or
            // the list stays empty until EndBinding. Turning it off only sets the mode to None and
            // keeps the collection.
            set
            {
                _autoComplete = value;
                if (_autoComplete)
                {
                    textBox1.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    textBox1.AutoCompleteSource = AutoCompleteSource.CustomSource;
                    textBox1.AutoCompleteCustomSource = new AutoCompleteStringCollection();
                    SetupAutoCompleteSource();
                }
                else textBox1.AutoCompleteMode = AutoCompleteMode.None;
            }
        }

        [DefaultValue(AutoCompleteMode.Suggest)]
        public AutoCompleteMode AutoCompleteMode
        {
            get
            {
                return textBox1.AutoCompleteMode;
            }
            // Forwards to the text box; setting AutoComplete to true overwrites this with
            // SuggestAppend.
            set
            {
                textBox1.AutoCompleteMode = value;
            }
        }

        [DefaultValue(true)]
        public bool UseDefaultDropDownWidth
        {
            get
            {
                return _useDefaultDropDownWidth;
            }
            set
            {
                _useDefaultDropDownWidth = value;
            }
        }

        public override ContextMenu ContextMenu
        {
            get
            {
                return textBox1.ContextMenu;
            }
            set
            {
                textBox1.ContextMenu = value;
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return textBox1.ContextMenuStrip;
            }
            set
            {
                textBox1.ContextMenuStrip = value;
            }
        }

        public bool RequiredField
        {
            get
            {
                return _requiredField;
            }
            // Reconfigures the validator straight away and repaints, so this can be changed at run
            // time.
            set
            {
                _requiredField = value;
                SetupValidator();
                Invalidate();
            }
        }

        [Browsable(false)]
        public QualetecDataGridView GridControl
        {
            get { return _grid; }
        }
       
        public string ValidationMessage
        {
            get
            {
                return _validationMessage;
            }
            // Copied into the validator's ErrorMessage only while RequiredField is true.
            set
            {
                _validationMessage = value;
                SetupValidator();
            }
        }

        /// <summary>
        /// Hides the inherited BackColor and colours only the inner text box.
        /// </summary>
        public Color BackColor
        {
            get { return textBox1.BackColor; }
            set { textBox1.BackColor = value; }
        }

        /// <summary>
        /// Forwards to the validator, which InitializeComponent sets to true with its own
        /// not-in-list message.
        /// </summary>
        public bool ShouldbeInList
        {
            get { return fieldValidator.ShouldbeInList; }
            set { fieldValidator.ShouldbeInList = value; }
        }

        public string NoInListMessage
        {
            get { return fieldValidator.NotInListMessage; }
            set { fieldValidator.NotInListMessage = value; }
        }
        #endregion

        public bool DisplayToolTip
        {
            get
            {
                return textBox1.DisplayToolTip;
            }
            set
            {
                textBox1.DisplayToolTip = value;
            }
        }

        public string ToolTipText
        {
            get
            {
                return textBox1.ToolTipText;
            }
            set
            {
                textBox1.ToolTipText = value;
            }
        }

        public string ToolTipTitle
        {
            get
            {
                return textBox1.ToolTipTitle;
            }
            set
            {
                textBox1.ToolTipTitle = value;
            }
        }

        #region Overriden methods
        /// <summary>
        /// Sizes the button to 25 pixels wide and two pixels taller than the text box, then sends a
        /// message to the text box with wParam 2 and the button width in the high word of lParam; a
        /// width of 25 gives 25 &lt;&lt; 16 = 1638400. Popup sizing is skipped in design mode
        /// because the popup is not created there.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            btn.Size = new Size(25, textBox1.Height+2);
            btn.Cursor = Cursors.Default;
            SendMessage(textBox1.Handle, 0xd3, (IntPtr)2, (IntPtr)(btn.Width << 16));
            if (!DesignMode)
            {
                if (UseDefaultDropDownWidth) _listContainer.Width = Width;
                else _listContainer.Width = _dropDownWidth;
                SetupHeight();
            }
            base.OnLoad(e);
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Manual start position is needed so the Location set by PopitionDropDownForm is used; the
        /// bottom padding of 10 leaves room for the size grip below the grid. The grid is
        /// read-only, full-row and single-select so that a click maps to exactly one record.
        /// AddEventHandlers runs last because it needs the popup.
        /// </summary>
        private void InitPopup()
        {
            _listContainer = new PopupForm();
            _listContainer.SuspendLayout();

            _listContainer.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            _listContainer.ShowInTaskbar = false;
            _listContainer.KeyPreview = false;
            _listContainer.SizeGripStyle = SizeGripStyle.Show;
            _listContainer.Padding = new Padding(0, 0, 0, 10);
            _listContainer.StartPosition = FormStartPosition.Manual;
            _listContainer.ControlBox = false;
            _listContainer.Visible = false;

            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.RowHeadersVisible = false;
            _grid.ReadOnly = true;
            _grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _grid.MultiSelect = false;
            _grid.Dock = DockStyle.Fill;

            _listContainer.Controls.Add(_grid);
            _listContainer.ResumeLayout();

            AddEventHandlers();
        }

        private void AddEventHandlers()
        {
            btn.Click += btn_Click;
            // Deactivate hides the popup as soon as another window is activated, which gives
            // click-away closing.
            _listContainer.Deactivate += _listContainer_Leave;
            _grid.CellClick += GridControl_CellClick;
            textBox1.TextChanged += textBox1_TextChanged;
            _grid.UserDeletingRow += _grid_UserDeletingRow;
        }

        /// <summary>
        /// Runs from Dispose before DisposeResources while _grid is still set; the popup check
        /// covers design mode, where InitPopup never ran.
        /// </summary>
        private void RemoveEventHandlers()
        {
            btn.Click -= btn_Click;
            
            if(_listContainer != null)
            _listContainer.Deactivate -= _listContainer_Leave;
            _grid.CellClick -= GridControl_CellClick;

            textBox1.TextChanged -= textBox1_TextChanged;
            _grid.RowsAdded -= _grid_RowsAdded;
            _grid.UserDeletingRow -= _grid_UserDeletingRow;
            RemoveDatasourceEvent();
        }

        /// <summary>
        /// Disposes the observer and nulls it, so repeat calls do nothing; OnListReset also calls
        /// it before refilling.
        /// </summary>
        private void OnDisposing()
        {
            if (_autoCompleteObserver != null)
            {
                _autoCompleteObserver.Dispose();
                _autoCompleteObserver = null;
            }
        }

        /// <summary>
        /// Updates only the backing field, leaving the grid selection alone; while binding the
        /// index is still stored but the event is held back.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(int selectedIndex)
        {
            _selectedIndex = selectedIndex;
            if (!_binding)
            {
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The grid's data source is cleared before the grid is disposed, and both fields are
        /// nulled, so members that use _grid must not be called after disposal.
        /// </summary>
        private void DisposeResources()
        {
            if (_listContainer != null)
                _listContainer.Dispose();
            _listContainer = null;
            if (_grid != null)
            {
                _grid.DataSource = null;//release the datasource
                _grid.Dispose();
                _grid = null;
            }
        }

        /// <summary>
        /// Ignored while binding, so the popup cannot open over a list that is still loading.
        /// </summary>
        void btn_Click(object sender, EventArgs e)
        {
            if(!_binding)
            OnDropDown(e);
        }

        void _listContainer_Leave(object sender, EventArgs e)
        {
            HidePopup();
        }

        /// <summary>
        /// Clicks on the header row arrive with RowIndex -1 and are ignored, so they neither change
        /// the selection nor close the popup.
        /// </summary>
        void GridControl_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                OnSelectionChanged(e);
                HidePopup();
            }
        }

        /// <summary>
        /// Shared by grid clicks, ValueSetter and SearchItem, which pass ColumnIndex -1; only
        /// RowIndex is read. The display text is written under _textSetting so the resulting
        /// TextChanged does not search again, and only then are the index stored and the event
        /// raised.
        /// </summary>
        private void OnSelectionChanged(DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = _grid.Rows[e.RowIndex];
            if (row != null)
            {
                if (!string.IsNullOrWhiteSpace(DisplayMember))
                {
                    var property = row.DataBoundItem.GetType().GetProperty(DisplayMember);
                    if (property != null)
                    {
                        try
                        {
                            _textSetting = true;
                            Text = Convert.ToString(property.GetValue(row.DataBoundItem, null));
                        }
                        finally
                        {
                            _textSetting = false;
                        }
                    }
                }
                OnSelectedIndexChanged(e.RowIndex);
            }
        }
        
        /// <summary>
        /// The popup is positioned before Show so it first appears in the right place; Select
        /// activates it so that its Deactivate event fires when the user clicks elsewhere.
        /// </summary>
        protected virtual void OnDropDown(EventArgs e)
        {
            _listContainer.BringToFront();
            PopitionDropDownForm();
            _listContainer.Show();
            _listContainer.Select();
        }

        /// <summary>
        /// Applies DropDownHeight to the popup.
        /// </summary>
        private void SetupHeight()
        {
                _listContainer.Height = _dropDownHeight;
                if (MaximumDropDownItems > 0)
                {
                }
        }

        private void HidePopup()
        {
            _listContainer.Hide();
        }

       

        /// <summary>
        /// Puts the popup just below the control in screen coordinates and flips it above when it
        /// would pass the bottom of the primary screen's working area. Example: screen Y 700,
        /// Height 31, popup height 100, working-area bottom 768; after the offset Y is 731, and 731
        /// + 31 + 100 = 862 &gt; 768, so Y moves by -131 to 600 and the popup spans 600 to 700,
        /// ending at the control's top edge.
        /// </summary>
        private void PopitionDropDownForm()
        {
            Form frm = FindForm();
            Rectangle scrRect = Screen.PrimaryScreen.WorkingArea;
            var control = RectangleToScreen(ClientRectangle);
            control.Offset(0, Height);
            if (control.Y + Height + _listContainer.Height > scrRect.Bottom)
                control.Offset(0, -(_listContainer.Height + Height));
            _listContainer.Location = new Point(control.X, control.Y);
        }

        /// <summary>
        /// Finds the first row whose ValueMember property Equals the value, using the property
        /// taken from the first row's item type; it selects that row, writes its display text,
        /// raises the event and adds the text to autocomplete. Equals compares boxed types, so a
        /// boxed int 5 matches an int property but a long 5L does not. With null, the selection and
        /// text are cleared under _textSetting without raising SelectedIndexChanged.
        /// </summary>
        private void ValueSetter(object value)
        {
            if (value != null)
            {
                var rows = _grid.Rows;
                if (rows.Count > 0)
                {
                    IEnumerable<DataGridViewRow> lrows = rows.Cast<DataGridViewRow>().Select(r => r);
                    Type valueType = lrows.First().DataBoundItem.GetType();
                    PropertyInfo pi = valueType.GetProperty(ValueMember);
                    if (pi != null)
                    {
                        var row = lrows.FirstOrDefault(r => object.Equals(pi.GetValue(r.DataBoundItem, null), value));
                        if (row != null)
                        {
                            row.Selected = true;
                            OnSelectionChanged(new DataGridViewCellEventArgs(-1, row.Index));
                            UpdateAutoCompleteSource(row);
                        }
                    }
                }
            }
            else
            {
                SelectedIndex = -1;
                try
                {
                    _textSetting = true;
                    textBox1.ResetText();
                }
                finally
                {
                    _textSetting = false;
                }
            }
        }
        #endregion

        #region Combo evnt handling
        /// <summary>
        /// Blank or whitespace text always clears the selection, even during internal writes;
        /// non-blank text is searched only when the user typed it. TextChanged is raised in every
        /// case.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            var query = textBox1.Text;
            if (!string.IsNullOrWhiteSpace(query) )
            {
                if (!_textSetting)
                {
                    SearchItem(query);
                }
            }
            else UnSelectRecord();

            if (TextChanged != null)
                TextChanged(sender, e);
        }

        /// <summary>
        /// Clears the index first, then looks for the first row whose DisplayMember cell text
        /// equals the query under an invariant, case-insensitive comparison. Typing "paris" matches
        /// "Paris", but "Par" matches nothing; with duplicates the first row wins. With no match,
        /// any selected row is deselected and the event is raised with -1.
        /// </summary>
        private void SearchItem(string query)
        {
            if (_binding) return;

            _selectedIndex = -1;
            if (!string.IsNullOrWhiteSpace(DisplayMember) && !string.IsNullOrWhiteSpace(query)
                && _grid.Columns.Contains(DisplayMember))
            {
                var row = _grid.Rows.Cast<DataGridViewRow>().Where(r => (Convert.ToString(r.Cells[DisplayMember].Value)
                    .Equals(query, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault();

                if (row != null)
                {
                    var rindex = row.Index;
                    row.Selected = true;
                    _grid.CurrentCell = row.Cells[DisplayMember];
                    OnSelectionChanged(new DataGridViewCellEventArgs(-1, rindex));                    
                }
                else
                {
                    var selrow = _grid.Rows.Cast<DataGridViewRow>().Where(r => (r.Selected)).FirstOrDefault();
                    if (selrow != null)
                        selrow.Selected = false;
                    OnSelectedIndexChanged(-1);
                }
            }
        }

        /// <summary>
        /// Raises SelectedIndexChanged only when a row was actually selected, so repeated blank
        /// text does not raise it again.
        /// </summary>
        private void UnSelectRecord()
        {
            var row = _grid.Rows.Cast<DataGridViewRow>().Where(r => (r.Selected)).FirstOrDefault();
            if (row != null)
            {
                row.Selected = false;
                OnSelectedIndexChanged(-1);
            }
        }

        

        /// <summary>
        /// Works only with IBindingList sources and reads the DisplayMember descriptor from the
        /// first item. It then walks indexes 0 to Count-1 through Observable.Range and adds each
        /// value that is not already present; values that are not strings become null through the
        /// as cast.
        /// </summary>
        private void SetupAutoCompleteSource()
        {
            if (string.IsNullOrWhiteSpace(DisplayMember)) return;

            var lsource = _grid.DataSource as IBindingList;
            if (lsource != null)
            {
                if (lsource.Count > 0)
                {
                    var pd = TypeDescriptor.GetProperties(lsource[0]).Cast<PropertyDescriptor>()
                        .FirstOrDefault(p => p.Name == DisplayMember);

                    if (pd != null)
                    {
                        var data = Observable.Range(0, lsource.Count);
                        data
                            .Subscribe(x =>
                                {
                                    var str = pd.GetValue(lsource[x]) as string;
                                    if (!textBox1.AutoCompleteCustomSource.Contains(str))
                                        textBox1.AutoCompleteCustomSource.Add(str);
                                }
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Skips the work when there is no display member, no row or no such property; the new text
        /// is handed to ControlHelper.SynchronizeContext together with the add action, rather than
        /// added directly.
        /// </summary>
        private void UpdateAutoCompleteSource(DataGridViewRow item)
        {
            if (string.IsNullOrWhiteSpace(DisplayMember)) return;

            if (item == null) return;

            var property = item.DataBoundItem.GetType().GetProperty(DisplayMember);
            if (property == null) return;

            var pval = Convert.ToString(property.GetValue(item.DataBoundItem, null));
            if (!textBox1.AutoCompleteCustomSource.Contains(pval))
                ControlHelper.SynchronizeContext(d =>
                {
                    textBox1.AutoCompleteCustomSource.Add(d as string);
                }, pval);
        }
        #endregion

        #region Datasource Changed Event
        /// <summary>
        /// Adds the display text of a newly added row only while autocomplete is on.
        /// </summary>
        private void _grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            if (AutoComplete && textBox1.AutoCompleteCustomSource != null)
            {
                var row = _grid.Rows[e.RowIndex];
                UpdateAutoCompleteSource(row);
            }
        }

        private void _grid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (AutoComplete && textBox1.AutoCompleteCustomSource != null)
            {
                var row = e.Row;
                ControlHelper.SynchronizeContext(d =>
                {
                    textBox1.AutoCompleteCustomSource.Add(d as string);
                }, row.Cells[DisplayMember].Value.ToString());
            }
        }

        /// <summary>
        /// Unsubscribes from the old manager before replacing it, then gets the manager for the new
        /// source from this control's BindingContext; a null source leaves no manager.
        /// </summary>
        private void SetupDatasource()
        {
            RemoveDatasourceEvent();
            _currencyManager = null;
            if (_grid.DataSource != null)
                _currencyManager = BindingContext[_grid.DataSource] as CurrencyManager;
        }

        private void AddDataSourceEvent()
        {
            if (_currencyManager != null)
                _currencyManager.ListChanged += _currencyManager_ListChanged;
        }

        private void RemoveDatasourceEvent()
        {
            if (_currencyManager != null)
                _currencyManager.ListChanged -= _currencyManager_ListChanged;
        }

        private void _currencyManager_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset)
            {

            }
        }

        /// <summary>
        /// Called from EndBinding while _binding is still true. It reads the DisplayMember
        /// descriptor from the CurrencyManager rather than by reflection and adds every item's
        /// value in one AddRange through ControlHelper.SynchronizeContext. When AutoComplete is on,
        /// DataSource must have been set first, because _currencyManager is dereferenced without a
        /// check.
        /// </summary>
        private void OnListReset()
        {
            if (AutoComplete && textBox1.AutoCompleteCustomSource != null)
            {
                OnDisposing();
                var lsource = _currencyManager.List;
                var pdc = _currencyManager.GetItemProperties();
                if (lsource != null)
                {
                    if (lsource.Count > 0)
                    {
                        PropertyDescriptor dmProperty = pdc[DisplayMember];
                        if (dmProperty != null)
                        {
                            IEnumerable<string> lvals = lsource.Cast<dynamic>().Select(r => dmProperty.GetValue(r) as string);

                            ControlHelper.SynchronizeContext(d =>
                            {
                                textBox1.AutoCompleteCustomSource.Clear();
                                textBox1.AutoCompleteCustomSource.AddRange(d as string[]);
                            }, lvals.ToArray());
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Attaches the validator to this control on the first call only; RequiredField then
        /// switches NeedToValidate and supplies the error message.
        /// </summary>
        private void SetupValidator()
        {
            if(fieldValidator.ControlToValidate == null)
                fieldValidator.ControlToValidate = this;

            if (_requiredField)
            {
                fieldValidator.ErrorMessage = ValidationMessage;
                fieldValidator.NeedToValidate = true;
            }
            else fieldValidator.NeedToValidate = false;
        }
        #region ISortControl implementation
        /// <summary>
        /// Raised only when EnabledSort is set to true, never when it is set to false.
        /// </summary>
        public event EventHandler SortEnabled;

        /// <summary>
        /// Gets or sets a value indicating whether [enabled sort].
        /// </summary>
        /// <value><c>true</c> if [enabled sort]; otherwise, <c>false</c>.</value>
        public bool EnabledSort
        {
            get
            {
                return _sortEnabled;
            }
            set
            {
                _sortEnabled = value;
                if (value)
                {
                    var eh = SortEnabled;
                    if (eh != null)
                    {
                        eh(this, EventArgs.Empty);
                    }
                }
            }
        }
        #endregion

        #region IBindingControl implementation
        /// <summary>
        /// Detaches the text handler before writing the "Loading..." placeholder, so the
        /// placeholder is neither searched nor reported through TextChanged; the button shows a
        /// progress image. It must be paired with EndBinding, which reattaches the handler.
        /// </summary>
        public void BeginBinding()
        {
            _binding = true;
            textBox1.TextChanged -= textBox1_TextChanged;
            textBox1.Text = "Loading...";
            btn.Image = Resources.progress2;
        }

        /// <summary>
        /// Order matters: autocomplete is rebuilt while binding is still set, the text is cleared
        /// before the handler is reattached so the clear does not run UnSelectRecord, and only then
        /// is the stored value applied, which now raises SelectedIndexChanged and TextChanged.
        /// </summary>
        public void EndBinding()
        {
            OnListReset();
            _binding = false;
            textBox1.Text = "";
            textBox1.TextChanged += textBox1_TextChanged;
            btn.Image = null;
            ValueSetter(_selectedValue);
        }
        #endregion

        #region IListControl implementation
        /// <summary>
        /// Forwards to the grid; pair it with EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            _grid.BeginUpdate();
        }

        /// <summary>
        /// Also clears any progress image left on the button by BeginBinding.
        /// </summary>
        public void EndUpdate()
        {
            btn.Image = null;
            _grid.EndUpdate();
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Order matters: the observer is released first, event handlers are removed while
            // _grid is still set, and only then are the popup and grid disposed and nulled.
            if( disposing )
            {
                OnDisposing();
                RemoveEventHandlers();
                DisposeResources();
            }
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.fieldValidator = new Qualetec.Windows.Validator.RequiredFieldMultiColumnListValidator();
            this.qualetecTableLayoutPanel1 = new Qualetec.Windows.Controls.Panel.QualetecTableLayoutPanel();
            this.textBox1 = new Qualetec.Windows.Controls.Editor.QualetecTextBox();
            this.btn = new System.Windows.Forms.Button();
            this.qualetecTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fieldValidator
            // 
            this.fieldValidator.ControlToValidate = null;
            this.fieldValidator.ErrorMessage = null;
            this.fieldValidator.InitialValue = null;
            this.fieldValidator.MessageInterval = 5000;
            this.fieldValidator.NotInListMessage = "The record is not in the list.";
            this.fieldValidator.RequiredFieldColor = System.Drawing.SystemColors.Info;
            this.fieldValidator.ShouldbeInList = true;
            // 
            // qualetecTableLayoutPanel1
            // 
            this.qualetecTableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.qualetecTableLayoutPanel1.ColumnCount = 2;
            this.qualetecTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.qualetecTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.qualetecTableLayoutPanel1.Controls.Add(this.textBox1, 0, 0);
            this.qualetecTableLayoutPanel1.Controls.Add(this.btn, 1, 0);
            this.qualetecTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qualetecTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.qualetecTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.qualetecTableLayoutPanel1.Name = "qualetecTableLayoutPanel1";
            this.qualetecTableLayoutPanel1.RowCount = 1;
            this.qualetecTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.qualetecTableLayoutPanel1.Size = new System.Drawing.Size(200, 31);
            this.qualetecTableLayoutPanel1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.AcceptReturn = false;
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.DisplayToolTip = false;
            this.textBox1.Location = new System.Drawing.Point(0, 2);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.textBox1.MaxValue = 2147483647;
            this.textBox1.MinValue = 0;
            this.textBox1.Name = "textBox1";
            this.textBox1.PreFillText = null;
            this.textBox1.RequiredField = false;
            this.textBox1.ShortcutsEnabled = false;
            this.textBox1.Size = new System.Drawing.Size(176, 22);
            this.textBox1.TabIndex = 0;
            this.textBox1.TextBoxType = TextBoxType.General;
            this.textBox1.TileCase = false;
            this.textBox1.ToolTipText = null;
            this.textBox1.ToolTipTitle = "";
            this.textBox1.ValidationMessage = null;
            // 
            // btn
            // 
            this.btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn.Location = new System.Drawing.Point(176, 1);
            this.btn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.btn.Name = "btn";
            this.btn.Padding = new System.Windows.Forms.Padding(3, 1, 0, 0);
            this.btn.Size = new System.Drawing.Size(24, 27);
            this.btn.TabIndex = 1;
            this.btn.TabStop = false;
            this.btn.Text = "v";
            this.btn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btn.UseVisualStyleBackColor = true;
            // 
            // QualetecMultiColumnComboBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.qualetecTableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "QualetecMultiColumnComboBox";
            this.Size = new System.Drawing.Size(200, 31);
            this.qualetecTableLayoutPanel1.ResumeLayout(false);
            this.qualetecTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Explicit interface members that forward to this control's own layout suspension and
        /// resumption.
        /// </summary>
        void ISynchronizeControlInvoke.SuspendLayout()
        {
            SuspendLayout();
        }

        void ISynchronizeControlInvoke.ResumeLayout()
        {
            ResumeLayout();
        }
        #endregion
    }
 }
