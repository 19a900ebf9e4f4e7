/*
 * Wraps a QualetecMultiColumnComboBox under a caption label and passes most of its properties
 * straight through. This lets forms and subclasses work with the wrapper alone. Subclasses
 * override Setup to set DisplayMember and ValueMember, add grid columns with AddColumn and assign
 * a DataSource. The inner SelectedIndexChanged event is raised again with the wrapper as sender.
 * BeginBinding and EndBinding bracket a load and keep IsBinding true throughout.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Combos;

namespace Qualetec.Windows.Desktop.Controls.CustomTextCombo
{
    /// <summary>
    /// A QualetecMultiColumnComboBox with its caption above it, the base of the list combos:
    /// subclasses add their columns and fill the list in Setup.
    /// </summary>
    public class CustomMultiColumnCombo : UserControl, ISynchronizeControlInvoke
    {
        private readonly Label _caption;
        private readonly QualetecMultiColumnComboBox _combo;

        public event EventHandler SelectedIndexChanged;

        public CustomMultiColumnCombo()
        {
            _combo = new QualetecMultiColumnComboBox { Dock = DockStyle.Top };
            _caption = new Label { Dock = DockStyle.Top, AutoSize = true };
            // Handlers receive the wrapper, not the inner combo, as sender.
            _combo.SelectedIndexChanged += (s, e) =>
            {
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, e);
            };
            Controls.Add(_combo);
            Controls.Add(_caption);   // docked last-added first, so the caption sits on top
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        /// <summary>
        /// Reads the label's Visible, which WinForms reports as false while any parent is hidden,
        /// even when the caption is switched on.
        /// </summary>
        [DefaultValue(true)]
        public bool DisplayCaption
        {
            get { return _caption.Visible; }
            set { _caption.Visible = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return _combo.DataSource; }
            set { _combo.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return _combo.DisplayMember; }
            set { _combo.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return _combo.ValueMember; }
            set { _combo.ValueMember = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get { return _combo.SelectedValue; }
            set { _combo.SelectedValue = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { return _combo.SelectedItem; }
            set
            {
                // The inner combo selects by value, so the item is looked up through its ValueMember.
                var property = value == null || string.IsNullOrEmpty(ValueMember) ? null : value.GetType().GetProperty(ValueMember);
                _combo.SelectedValue = property != null ? property.GetValue(value, null) : null;
            }
        }

        public bool AutoComplete
        {
            get { return _combo.AutoComplete; }
            set { _combo.AutoComplete = value; }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return _combo.AutoCompleteMode; }
            set { _combo.AutoCompleteMode = value; }
        }

        public bool EnabledSort
        {
            get { return _combo.EnabledSort; }
            set { _combo.EnabledSort = value; }
        }

        public bool RequiredField
        {
            get { return _combo.RequiredField; }
            set { _combo.RequiredField = value; }
        }

        public bool ShouldbeInList
        {
            get { return _combo.ShouldbeInList; }
            set { _combo.ShouldbeInList = value; }
        }

        public string NoInListMessage
        {
            get { return _combo.NoInListMessage; }
            set { _combo.NoInListMessage = value; }
        }

        public string ValidationMessage
        {
            get { return _combo.ValidationMessage; }
            set { _combo.ValidationMessage = value; }
        }

        public bool DisplayToolTip
        {
            get { return _combo.DisplayToolTip; }
            set { _combo.DisplayToolTip = value; }
        }

        public string ToolTipText
        {
            get { return _combo.ToolTipText; }
            set { _combo.ToolTipText = value; }
        }

        public string ToolTipTitle
        {
            get { return _combo.ToolTipTitle; }
            set { _combo.ToolTipTitle = value; }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            // The strip belongs to the inner combo, so a right-click on the list itself opens it.
            get { return _combo.ContextMenuStrip; }
            set
            {
                _combo.ContextMenu = null;   // Mono's text box shows its own edit menu before a strip
                _combo.ContextMenuStrip = value;
            }
        }

        public override ContextMenu ContextMenu
        {
            get { return _combo.ContextMenu; }
            set { _combo.ContextMenu = value; }
        }

        public void AddColumn(string name, string headerText, string dataPropertyName, bool visible)
        {
            // NotSet lets the column take its size mode from the grid.
            AddColumn(name, headerText, dataPropertyName, DataGridViewAutoSizeColumnMode.NotSet, visible);
        }

        public void AddColumn(string name, string headerText, string dataPropertyName, DataGridViewAutoSizeColumnMode autoSizeMode, bool visible)
        {
            // The name check stops a repeated Setup from adding a column twice. Example: calling
            // AddColumn("Id", ...) twice leaves one Id column.
            if (!_combo.GridControl.Columns.Contains(name))
                _combo.GridControl.Columns.Add(new DataGridViewTextBoxColumn { Name = name, HeaderText = headerText, DataPropertyName = dataPropertyName, AutoSizeMode = autoSizeMode, Visible = visible });
        }

        /// <summary>
        /// Leaves no item selected and the text empty.
        /// </summary>
        public void Clear()
        {
            // Works only through SelectedValue, so the DataSource stays bound.
            _combo.SelectedValue = null;
        }

        /// <summary>
        /// True from BeginBinding until EndBinding has put the value back once the list is loaded.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBinding { get; private set; }

        public void BeginBinding()
        {
            // IsBinding is set before the inner BeginBinding call.
            IsBinding = true;
            _combo.BeginBinding();
        }

        public void EndBinding()
        {
            _combo.EndBinding();
            // IsBinding is cleared only after the inner EndBinding has finished, so code it
            // triggers still sees IsBinding as true.
            IsBinding = false;
        }

        public void BeginUpdate()
        {
            // BeginUpdate and EndUpdate only pass the call on to the inner combo.
            _combo.BeginUpdate();
        }

        public void EndUpdate()
        {
            _combo.EndUpdate();
        }

        /// <summary>
        /// Does nothing here; derived combos fill their columns and data and then call base.Setup.
        /// </summary>
        public virtual void Setup()
        {
        }
    }
}
