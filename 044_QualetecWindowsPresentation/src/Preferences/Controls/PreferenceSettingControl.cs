/*
 * The plain page of one preference: its values, loaded by Setup from the preference service, in a
 * two-column grid (description, value) where the value may be edited. An edited value keeps the
 * type it was loaded with; one given an id keeps it as a Guid.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.Plugins;
using static Qualetec.Windows.Common.Help.HelpFile;

namespace Qualetec.Windows.Presentation.Preferences.Controls
{
    /// <summary>
    /// Editable grid for one preference's values; Setup fills _values and adds one row per value in
    /// the same order, so a row index is also the _values index when an edit is written back.
    /// </summary>
    public class PreferenceSettingControl : UserControl, IPreferenceSettingControl
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        private IPreferenceValue[] _values = new IPreferenceValue[0];
        /// <summary>
        /// True while rows are filled in code or between BeginDataBinding and EndDataBinding; cell
        /// changes are ignored then.
        /// </summary>
        private bool _binding;

        public PreferenceSettingControl()
        {
            _grid.Columns.Add("Description", "Setting");
            _grid.Columns.Add("Value", "Value");
            _grid.Columns[0].ReadOnly = true;
            _grid.CellValueChanged += Grid_CellValueChanged;
            Controls.Add(_grid);
        }

        public event EventHandler Changed;

        public string Title { get; set; }
        public int PreferenceType { get; set; }
        public bool IsDirty { get; set; }
        public IPreference Preference { get; set; }

        public void Setup()
        {
            // Preference must be set before Setup, because its Id is read here.
            var response = Agent.PreferenceService.FindPreferenceValue(new FindPreferenceValueRequest { PreferenceId = Preference.Id, PreferenceType = PreferenceType });
            // On failure the earlier values and rows stay as they were.
            if (!response.Success)
                return;
            _values = response.PreferenceValues;
            _binding = true;
            _grid.Rows.Clear();
            foreach (var value in _values)
                _grid.Rows.Add(value.PreferenceDescription, value.Value);
            _binding = false;
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips changes made while filling, changes to the header row and changes to the
            // read-only description column.
            if (_binding || e.RowIndex < 0 || e.ColumnIndex != 1)
                return;
            var preferenceValue = _values[e.RowIndex];
            var text = _grid.Rows[e.RowIndex].Cells[1].Value;
            Guid id;   // a template id: the server reads these as Guids
            // Example: an old value of int 5 with typed text 7 stores int 7; text that parses as a
            // Guid stores a Guid whatever the old type was; text that cannot be converted makes
            // Convert.ChangeType throw before IsDirty is set.
            preferenceValue.Value = text is string && Guid.TryParse((string)text, out id) ? id
                : preferenceValue.Value == null || text == null ? text : Convert.ChangeType(text, preferenceValue.Value.GetType());
            IsDirty = true;
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public IPreferenceValue[] GetValues()
        {
            // A new array holding the same value objects.
            return _values.ToArray();
        }

        public bool IsValid()
        {
            // There are no checks, so the page always reports valid.
            return true;
        }

        public HelpFileIndex GetHelpIndex()
        {
            return HelpFileIndex.Undefined;
        }

        public void BeginDataBinding() { _binding = true; }

        public void EndDataBinding() { _binding = false; }
    }
}
