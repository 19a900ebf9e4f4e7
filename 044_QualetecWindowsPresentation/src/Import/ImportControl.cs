/*
 * The import file, the record fields with the file column each is mapped to (MappedFieldName is
 * typed or picked from the file's columns), the mapped fields, the update rule and the buttons.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Qualetec.Windows.View.Import;

namespace Qualetec.Windows.Presentation.Import
{
    /// <summary>
    /// A plain user control: the presenter binds data sources to the field grid and the two lists
    /// and handles the six button events, while the control only collects the user's choices. Every
    /// button first ends any grid cell edit, so a mapping being typed is committed before the
    /// presenter reads the grid. The invoice options stay hidden until DisplayInvoiceControl shows
    /// them.
    /// </summary>
    public class ImportControl : UserControl, IImportControl
    {
        private readonly TextBox _file = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Adding rows is turned off, so the grid shows only the rows of the bound field list.
        /// </summary>
        private readonly DataGridView _fields = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private readonly ListBox _available = new ListBox { Dock = DockStyle.Right, Width = 160 };
        private readonly ListBox _mapped = new ListBox { Dock = DockStyle.Bottom, Height = 80 };
        private readonly CheckBox _update = new CheckBox { Text = "Update existing data", AutoSize = true };
        private readonly CheckBox _noLineItem = new CheckBox { Text = "Invoice has no line item", AutoSize = true };
        private readonly TextBox _description = new TextBox { Width = 200 };
        private readonly FlowLayoutPanel _invoice = new FlowLayoutPanel { AutoSize = true, Visible = false };

        public ImportControl()
        {
            // Three columns: the label and browse button are sized to their content, and the path
            // box takes the remaining width.
            var top = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, Height = 30 };
            top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            top.Controls.Add(new Label { Text = "File", AutoSize = true, Anchor = AnchorStyles.Left });
            top.Controls.Add(_file);
            var browse = new Button { Text = "...", Width = 30 };
            browse.Click += (s, e) =>
            {
                // The dialog is disposed when the using block ends, and a cancel leaves the path
                // as it was.
                using (var dialog = new OpenFileDialog { Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*" })
                    if (dialog.ShowDialog(this) == DialogResult.OK) _file.Text = dialog.FileName;
            };
            top.Controls.Add(browse);
            // Copies the double-clicked name into the current row's MappedFieldName cell, so the
            // bound data must supply a column by that name. Nothing happens without both a current
            // row and a selected name.
            _available.DoubleClick += (s, e) =>
            {
                if (_fields.CurrentRow != null && _available.SelectedItem != null)
                    _fields.CurrentRow.Cells["MappedFieldName"].Value = _available.SelectedItem.ToString();
            };
            _invoice.Controls.AddRange(new Control[] { _noLineItem, new Label { Text = "Item description", AutoSize = true }, _description });
            var options = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            options.Controls.AddRange(new Control[] { _update, _invoice });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { Button("&Read file", () => Run), Button("&Auto map", () => AutoMap), Button("&Map all", () => MapAll),
                Button("&Unmap all", () => UnmapAll), Button("&Import", () => Import), Button("&Close", () => Close) });
            // Controls are added in reverse of docking order. The top row docks first, the buttons
            // go to the very bottom with the options and the mapped list stacked above them, the
            // available list takes the right side of what is left, and the grid fills the rest.
            Controls.Add(_fields);
            Controls.Add(_available);
            Controls.Add(_mapped);
            Controls.Add(options);
            Controls.Add(buttons);
            Controls.Add(top);
        }

        /// <summary>
        /// Takes a function that fetches the event's handler at click time. The event fields are
        /// still null while the constructor runs, so a Run handler subscribed after construction is
        /// still reached.
        /// </summary>
        private Button Button(string text, Func<EventHandler> handler)
        {
            var button = new Button { Text = text, AutoSize = true };
            // EndEdit first pushes any cell still being edited into the bound data.
            button.Click += (s, e) => { _fields.EndEdit(); var h = handler(); if (h != null) h(this, EventArgs.Empty); };
            return button;
        }

        public event EventHandler Run;
        public event EventHandler Import;
        public event EventHandler Close;
        public event EventHandler AutoMap;
        public event EventHandler MapAll;
        public event EventHandler UnmapAll;

        public string FileToImport { get { return _file.Text; } }

        public object ImportFieldDataSource { get { return _fields.DataSource; } set { _fields.DataSource = value; } }

        public object AvailableFieldDataSource { get { return _available.DataSource; } set { _available.DataSource = value; } }

        public object MappedFieldDataSource { set { _mapped.DataSource = value; } }

        public bool UpdateExistingData { get { return _update.Checked; } set { _update.Checked = value; } }

        public bool InvoiceHasNoLineItem { get { return _noLineItem.Checked; } }

        public string ItemDescription { get { return _description.Text; } }

        public bool AllowUpdateRule { set { _update.Enabled = value; } }

        public bool DisplayInvoiceControl { set { _invoice.Visible = value; } }

        public bool Valid()
        {
            // Only existence is checked: an empty or missing path shows the warning and returns
            // false.
            if (File.Exists(FileToImport)) return true;
            MessageBox.Show(this, "Choose the file to import.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
    }
}
