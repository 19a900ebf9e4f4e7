/*
 * A Windows Forms user control that puts a footer under a caller-supplied QualetecDataGridView,
 * with a pagination control on the left and a composite button bar on the right. The Allow and
 * Display properties store flags and push them straight to the matching buttons, and to the
 * context-menu items once those exist. Setup must run after GridResult is assigned: it builds the
 * context menu from the button captions, copies the stored flags onto the items and wires the
 * handlers. Clicks on buttons or menu items, and grid double-clicks when editing is allowed,
 * surface as the one ButtonClick event tagged with a ButtonType. Page requests surface as
 * LoadData, and grid sorting is handed to the pagination control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;

namespace Qualetec.Windows.Controls.Grid
{
    public class QualetecGrid : UserControl
    {
        /// <summary>
        /// Permission flags. Select starts disabled and the rest enabled; each setter copies its
        /// value to the button's Enabled and to the menu item's Enabled.
        /// </summary>
        private bool _allowSelect;
        private bool _allowAdd = true;
        private bool _allowEdit = true;
        private bool _allowDelete = true;
        private bool _allowView = true;

        /// <summary>
        /// Visibility flags. SetupContextMenu copies these onto the menu items when they are
        /// created, so values set before Setup are not lost.
        /// </summary>
        private bool _displaySelectButton;
        private bool _displayAddButton = true;
        private bool _displayEditButton = true;
        private bool _displayDeleteButton = true;
        private bool _displayViewButton = true;
        private bool _displayCloseButton = true;
        private bool _displayButtons = true;
        private bool _supportPagination = false;
        private bool _displayFooter = true;

        /// <summary>
        /// Null until CreateContextMenu runs from Setup, which is why every setter checks its item
        /// for null.
        /// </summary>
        private ContextMenu mainContextMenu;
        private MenuItem tsSelect;
        private MenuItem tsAdd;
        private MenuItem tsEdit;
        private MenuItem tsDelete;
        private MenuItem tsView;
        /// <summary>
        /// The single event for toolbar buttons, menu items and grid double-clicks; handlers branch
        /// on the ButtonType argument.
        /// </summary>
        public event ButtonClickEventHandler ButtonClick;
        /// <summary>
        /// Re-raised from the pagination control's LoadData with that control as sender.
        /// </summary>
        public event EventHandler<PaginationEventArgs> LoadData;

        /// <summary>
        /// Only builds the footer layout; the context menu and event wiring wait for Setup.
        /// </summary>
        public QualetecGrid()
        {
            InitializeComponent();
        }

        [DefaultValue(false)]
        public bool AllowSelect
        {
            get
            {
                return _allowSelect;
            }
            set
            {
                // The field is stored first so a later SetupContextMenu picks it up. The button
                // changes at once, while the menu item is changed through
                // ControlHelper.SynchronizeContext, which receives the value as the state argument
                // d that the lambda casts back to bool.
                _allowSelect = value;
                Buttons.ButtonSelect.Enabled = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsSelect != null)
                        tsSelect.Enabled = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool AllowAdd
        {
            get
            {
                return _allowAdd;
            }
            set
            {
                _allowAdd = value;
                Buttons.ButtonAdd.Enabled = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsAdd != null)
                        tsAdd.Enabled = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool AllowEdit
        {
            get
            {
                return _allowEdit;
            }
            set
            {
                _allowEdit = value;
                Buttons.ButtonEdit.Enabled = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsEdit != null)
                        tsEdit.Enabled = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool AllowDelete
        {
            get
            {
                return _allowDelete;
            }
            set
            {
                _allowDelete = value;
                Buttons.ButtonDelete.Enabled = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsDelete != null)
                        tsDelete.Enabled = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool AllowView
        {
            get
            {
                return _allowView;
            }
            set
            {
                _allowView = value;
                Buttons.ButtonView.Enabled = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsView != null)
                        tsView.Enabled = (bool) d;
                }, value);
            }
        }

        [DefaultValue(false)]
        public bool DisplaySelectButton
        {
            get
            {
                return _displaySelectButton;
            }

            set
            {
                _displaySelectButton = value;
                // Same pattern as the Allow setters, but it drives visibility: the button bar's
                // visible flag and the menu item's Visible.
                Buttons.ButtonSelectVisible = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsSelect != null)
                        tsSelect.Visible = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool DisplayAddButton
        {
            get
            {
                return _displayAddButton;
            }

            set
            {
                _displayAddButton = value;
                Buttons.ButtonAddVisible = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsAdd != null)
                        tsAdd.Visible = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool DisplayEditButton
        {
            get
            {
                return _displayEditButton;
            }

            set
            {
                _displayEditButton = value;
                Buttons.ButtonEditVisible = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsEdit != null)
                        tsEdit.Visible = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool DisplayDeleteButton
        {
            get
            {
                return _displayDeleteButton;
            }

            set
            {
                _displayDeleteButton = value;
                Buttons.ButtonDeleteVisible = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsDelete != null)
                        tsDelete.Visible = (bool) d;
                }, value);
            }
        }

        [DefaultValue(true)]
        public bool DisplayViewButton
        {
            get
            {
                return _displayViewButton;
            }

            set
            {
                _displayViewButton = value;
                Buttons.ButtonViewVisible = value;

                ControlHelper.SynchronizeContext((d) =>
                {
                    if (tsView != null)
                        tsView.Visible = (bool) d;
                }, value);
            }
        }

        /// <summary>
        /// Only touches the Close button; there is no matching menu item and no DefaultValue
        /// attribute.
        /// </summary>
        public bool DisplayCloseButton
        {
            get
            {
                return _displayCloseButton;
            }
            set
            {
                _displayCloseButton = value;
                Buttons.ButtonClose.Visible = value;
            }
        }

        [DefaultValue(true)]
        public bool DisplayButtons
        {
            get
            {
                return _displayButtons;
            }
            set
            {
                // Hiding the whole bar also turns Select and View display off through
                // OnDisplayButtonChanged. Setting this back to true does not restore them.
                _displayButtons = value;
                cptButtons.Visible = value;
                OnDisplayButtonChanged();
            }
        }

        [DefaultValue(false)]
        public bool SupportPagination
        {
            get
            {
                return _supportPagination;
            }
            set
            {
                // Shows or hides the pagination control to match the flag, then repaints.
                _supportPagination = value;
                SetPagination();
                Invalidate();
            }
        }

        /// <summary>
        /// Write-only and hidden from the designer; the value goes straight to the pagination
        /// control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TotalRecords
        {
            set
            {
                paginationControl1.Total = value;
            }
        }

        /// <summary>
        /// Write-only, forwarded to the pagination control like TotalRecords.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageSize
        {
            set
            {
                paginationControl1.PageSize = value;
            }
        }

        [DefaultValue(true)]
        public bool DisplayFooter
        {
            get
            {
                return _displayFooter;
            }

            set
            {
                _displayFooter = value;
                // The footer panel holds both the pagination control and the button bar, so hiding
                // it removes both, whatever their own flags say.
                qualetecPanel1.Visible = value;
            }
        }

        /// <summary>
        /// Must be assigned before Setup, because CreateContextMenu and AddEventHandlers use it
        /// without a null check.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public QualetecDataGridView GridResult { get; set; }

        [Browsable(false)]
        public Button.CompositeButton Buttons
        {
            get
            {
                return cptButtons;
            }
        }

        /// <summary>
        /// Recomputed on every read from the grid's current binding position.
        /// </summary>
        [Browsable(false)]
        public object SelectedRecord
        {
            get
            {
                return GetSelectedRecord();
            }
        }

        public PaginationControl Pagination
        {
            get
            {
                return paginationControl1;
            }
        }

        public void ResetPaging()
        {
            paginationControl1.ResetPaging();
        }

        /// <summary>
        /// The order matters. The items must exist before SetupContextMenu sets their state and
        /// before AddEventHandlers attaches their Click handlers. Each call creates new items and
        /// subscribes the button and grid handlers again.
        /// </summary>
        public virtual void Setup()
        {
            CreateContextMenu();
            SetupContextMenu();
            AddEventHandlers();
        }

        protected virtual void CreateContextMenu()
        {
            mainContextMenu = new ContextMenu();
            mainContextMenu.Name = "mainContextMenu";
            // The captions are copied from the button texts at this moment, so later text changes
            // are not reflected in the menu.
            tsSelect = new MenuItem(cptButtons.ButtonSelect.Text);
            tsAdd = new MenuItem(cptButtons.ButtonAdd.Text);
            tsEdit = new MenuItem(cptButtons.ButtonEdit.Text);
            tsDelete = new MenuItem(cptButtons.ButtonDelete.Text);
            tsView = new MenuItem(cptButtons.ButtonView.Text);

            mainContextMenu.MenuItems.AddRange(new[] { tsSelect, tsAdd, tsEdit, tsDelete, tsView });

            // An existing grid context menu is kept, and these items are merged into it. Otherwise
            // this menu becomes the grid's menu.
            if (GridResult.ContextMenu != null)
                GridResult.ContextMenu.MergeMenu(mainContextMenu);
            else
                GridResult.ContextMenu = mainContextMenu;
        }

        public void SelectFirstRow()
        {
            GridResult.SelectFirstRow();
        }

        protected virtual void OnDisplayButtonChanged()
        {
            // This only ever turns display off. For example, DisplayButtons = false sets
            // DisplaySelectButton and DisplayViewButton to false, each through its own setter.
            if (!_displayButtons)
            {
                DisplaySelectButton = false;
                DisplayViewButton = false;
            }
        }

        /// <summary>
        /// Called only from Setup, after CreateContextMenu, because it dereferences GridResult and
        /// all five menu items.
        /// </summary>
        private void AddEventHandlers()
        {
            cptButtons.ButtonClick += cptButtons_ButtonClick;
            GridResult.DoubleClicked += GridResult_DoubleClicked;
            GridResult.Sorted += GridResult_Sorted;

            tsAdd.Click += tsAdd_Click;
            tsEdit.Click += tsEdit_Click;
            tsDelete.Click += tsDelete_Click;
            tsSelect.Click += tsSelect_Click;
            tsView.Click += tsView_Click;
            paginationControl1.LoadData += PaginationControl1_LoadData;
        }

        /// <summary>
        /// The null guards let Dispose run on a control whose Setup never ran or whose GridResult
        /// was never set.
        /// </summary>
        private void RemoveEventHandlers()
        {
            cptButtons.ButtonClick -= cptButtons_ButtonClick;
            if (GridResult != null)
                GridResult.DoubleClicked -= GridResult_DoubleClicked;

            if (GridResult != null) 
                GridResult.Sorted -= GridResult_Sorted;

            if (mainContextMenu != null)
            {
                tsAdd.Click -= tsAdd_Click;
                tsEdit.Click -= tsEdit_Click;
                tsDelete.Click -= tsDelete_Click;
                tsSelect.Click -= tsSelect_Click;
            }
            paginationControl1.LoadData -= PaginationControl1_LoadData;
        }

        protected virtual void SetupContextMenu()
        {
            tsSelect.Enabled = _allowSelect;
            tsSelect.Visible = _displaySelectButton;
            tsAdd.Enabled = _allowAdd;
            tsAdd.Visible = _displayAddButton;
            tsEdit.Enabled = _allowEdit;
            tsEdit.Visible = _displayEditButton;
            tsView.Enabled = _allowView;
            tsView.Visible = _displayViewButton;
            tsDelete.Enabled = _allowDelete;
            tsDelete.Visible = _displayDeleteButton;
        }

        /// <summary>
        /// A double-click is reported as Edit only when AllowEdit is true. The sender is the one
        /// passed by the grid's DoubleClicked event, not this control.
        /// </summary>
        protected virtual void OnDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (AllowEdit)
            {
                if (ButtonClick != null) ButtonClick(sender, ButtonType.Edit, e);
            }
        }

        /// <summary>
        /// Lets derived classes raise ButtonClick with any sender and button type. Unlike
        /// cptButtons_ButtonClick, it does not replace the sender.
        /// </summary>
        protected void ButtonCoreClick(object sender, ButtonType buttonType, EventArgs e)
        {
            if (ButtonClick != null) ButtonClick(sender, buttonType, e);
        }

        private void GridResult_DoubleClicked(object sender, DataGridViewCellEventArgs e)
        {
            OnDoubleClick(sender, e);
        }

        /// <summary>
        /// Copies the grid's sort order and the sorted column's DataPropertyName to the pagination
        /// control, then asks it to sort. When no column is sorted, SortedMember keeps whatever
        /// value it had before.
        /// </summary>
        private void GridResult_Sorted(object sender, EventArgs e)
        {
            paginationControl1.SortOrder = GridResult.SortOrder;
            if (GridResult.SortedColumn != null)
                paginationControl1.SortedMember = GridResult.SortedColumn.DataPropertyName;
            paginationControl1.Sort();
        }

        /// <summary>
        /// Re-raises with this control as sender, so subscribers see the grid control rather than
        /// the button. The menu item handlers route through here as well.
        /// </summary>
        void cptButtons_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            if (ButtonClick != null) ButtonClick(this, buttonType, e);
        }

        /// <summary>
        /// Reads the CurrencyManager that the grid's BindingContext holds for its DataSource. A
        /// negative Position, as when there is no current item, yields null instead of Current.
        /// </summary>
        object GetSelectedRecord()
        {
            if (GridResult == null || GridResult.DataSource == null) return null;

            var cm = (CurrencyManager)GridResult.BindingContext[GridResult.DataSource];
            return cm.Position < 0 ? null : cm.Current;
        }

        /// <summary>
        /// Relays the request unchanged, including the pagination control as sender; nothing
        /// happens if no one subscribed.
        /// </summary>
        void PaginationControl1_LoadData(object sender, PaginationEventArgs e)
        {
            if (LoadData != null)
                LoadData(sender, e);
        }

        /// <summary>
        /// Each menu item handler maps its item to a fixed ButtonType and reuses the button path,
        /// so menu clicks and button clicks reach subscribers the same way.
        /// </summary>
        void tsSelect_Click(object sender, EventArgs e)
        {
            cptButtons_ButtonClick(sender, ButtonType.Select, e);
        }

        void tsDelete_Click(object sender, EventArgs e)
        {
            cptButtons_ButtonClick(sender, ButtonType.Delete, e);
        }

        void tsEdit_Click(object sender, EventArgs e)
        {
            cptButtons_ButtonClick(sender, ButtonType.Edit, e);
        }

        void tsAdd_Click(object sender, EventArgs e)
        {
            cptButtons_ButtonClick(sender, ButtonType.Add, e);
        }

        private void tsView_Click(object sender, EventArgs e)
        {
            cptButtons_ButtonClick(sender, ButtonType.View, e);
        }

        /// <summary>
        /// Visibility is the only effect here; the pagination control's paging state is untouched.
        /// </summary>
        void SetPagination()
        {
            paginationControl1.Visible = _supportPagination;
        }

        /// <summary>
        /// Handlers are removed before the designer components are disposed, while the children
        /// they refer to still exist.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();

                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-created children: the bottom-docked panel holds the pagination control docked
        /// left and the button bar docked right.
        /// </summary>
        private Qualetec.Windows.Controls.Panel.QualetecPanel qualetecPanel1;
        private PaginationControl paginationControl1;
        private CompositeButton cptButtons;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The starting values agree with the field defaults: the pagination control starts hidden,
        /// matching _supportPagination, and the Select button starts hidden, matching
        /// _displaySelectButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.qualetecPanel1 = new Qualetec.Windows.Controls.Panel.QualetecPanel();
            this.paginationControl1 = new Qualetec.Windows.Controls.Grid.PaginationControl();
            this.cptButtons = new Qualetec.Windows.Controls.Button.CompositeButton();
            this.qualetecPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // qualetecPanel1
            // 
            this.qualetecPanel1.Controls.Add(this.paginationControl1);
            this.qualetecPanel1.Controls.Add(this.cptButtons);
            this.qualetecPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.qualetecPanel1.Location = new System.Drawing.Point(0, 320);
            this.qualetecPanel1.Name = "qualetecPanel1";
            this.qualetecPanel1.Size = new System.Drawing.Size(630, 28);
            this.qualetecPanel1.TabIndex = 1;
            // 
            // paginationControl1
            // 
            this.paginationControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.paginationControl1.Location = new System.Drawing.Point(0, 0);
            this.paginationControl1.Name = "paginationControl1";
            this.paginationControl1.Size = new System.Drawing.Size(180, 28);
            this.paginationControl1.TabIndex = 2;
            this.paginationControl1.Visible = false;
            // 
            // cptButtons
            // 
            this.cptButtons.ButtonAddVisible = true;
            this.cptButtons.ButtonCloseVisible = true;
            this.cptButtons.ButtonDeleteVisible = true;
            this.cptButtons.ButtonEditVisible = true;
            this.cptButtons.ButtonSelectVisible = false;
            this.cptButtons.ButtonViewVisible = true;
            this.cptButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.cptButtons.Location = new System.Drawing.Point(160, 0);
            this.cptButtons.Margin = new System.Windows.Forms.Padding(0);
            this.cptButtons.Name = "cptButtons";
            this.cptButtons.Size = new System.Drawing.Size(470, 28);
            this.cptButtons.TabIndex = 0;
            // 
            // QualetecGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.qualetecPanel1);
            this.Name = "QualetecGrid";
            this.Size = new System.Drawing.Size(630, 348);
            this.qualetecPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            
        }
    }

    /// <summary>
    /// Carries a page request. The page and page size are set by the constructor, and the sort
    /// fields are set afterwards.
    /// </summary>
    public class PaginationEventArgs : EventArgs
    {
        public PaginationEventArgs(int page, int pageSize)
        {
            Page = page;
            PageSize = pageSize;
        }

        public int Page { get; set; }
        public int PageSize { get; set; }
        /// <summary>
        /// Null and the enum default unless someone assigns them after construction.
        /// </summary>
        public string SortedMember { get; set; }
        public SortOrder SortOrder { get; set; }
    }
}
