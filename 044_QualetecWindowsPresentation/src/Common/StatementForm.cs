/*
 * The plain statement screen shared by customer and supplier statements: the party (or all), the
 * period and the outstanding-only flag above the transaction list and its total. Search raises
 * Search.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Presentation.Common
{
    /// <summary>
    /// Derived forms name the party member to display and supply the list through Parties.
    /// </summary>
    public class StatementForm : SearchForm
    {
        /// <summary>
        /// ValueMember is Id, so the selected value is the chosen party's Id.
        /// </summary>
        private readonly ComboBox _party = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ValueMember = "Id", Width = 240 };
        /// <summary>
        /// Shows only month and year. Starting unchecked means no period is chosen.
        /// </summary>
        private readonly DateTimePicker _period = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "MMMM yyyy", ShowCheckBox = true, Checked = false };
        private readonly CheckBox _outstanding = new CheckBox { Text = "Outstanding only", Checked = true, AutoSize = true };
        private readonly DataGridView _grid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false };
        private readonly Label _total = new Label { Dock = DockStyle.Bottom, TextAlign = System.Drawing.ContentAlignment.MiddleRight };

        public StatementForm(string partyMember)
        {
            _party.DisplayMember = partyMember;
            var criteria = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            criteria.Controls.AddRange(new Control[] { _party, _period, _outstanding });
            _grid.Dock = DockStyle.Fill;
            // Decimal columns, generated when DataSource is set, are shown with two decimals and
            // group separators.
            _grid.ColumnAdded += (s, e) => { if (e.Column.ValueType == typeof(decimal)) e.Column.DefaultCellStyle.Format = "N2"; };
            Controls.Add(_grid);
            Controls.Add(_total);
            // A null grid means nothing is forwarded to OnButtonClick; the statement grid is a
            // plain DataGridView added above. The criteria panel is no DateSearchControl, so
            // PrepareView calls no Setup.
            Arrange(criteria, null);
            // Search is read at click time, so later subscribers are still called.
            Action("&Search", () => Search);
        }

        public event EventHandler Search;
        /// <summary>
        /// GetData raises this with an empty list for the handlers to fill.
        /// </summary>
        public event Action<List<FinanceSummary>> DataNeeded;

        protected Guid? PartyId
        {
            // Gives null when nothing is selected, for example right after Parties sets index -1.
            get { return _party.SelectedValue as Guid?; }
            // Null is written as Guid.Empty, which selects an entry only if one has that Id.
            set { _party.SelectedValue = (object)value ?? Guid.Empty; }
        }

        /// <summary>
        /// Binding a list selects its first item, so the index is reset to -1 and the form starts
        /// with no party chosen.
        /// </summary>
        protected object Parties { set { _party.DataSource = value; _party.SelectedIndex = -1; } }

        public bool OutstandingOnly { get { return _outstanding.Checked; } set { _outstanding.Checked = value; } }
        public object DataSource { get { return _grid.DataSource; } set { _grid.DataSource = value; } }
        /// <summary>
        /// Write-only and formatted with N2 in the current culture. For example, 1234.5 shows
        /// "Total outstanding: 1,234.50" in an English culture.
        /// </summary>
        public decimal TotalOutstanding { set { _total.Text = "Total outstanding: " + value.ToString("N2"); } }

        public Dictionary<int, int> Periode
        {
            // When the picker is checked, the result holds one entry, month mapped to year:
            // picking the third month gives key 3 with the picked year. An unchecked picker gives
            // an empty dictionary.
            get { return _period.Checked ? new Dictionary<int, int> { { _period.Value.Month, _period.Value.Year } } : new Dictionary<int, int>(); }
            set
            {
                // A null or empty value unchecks the picker and leaves its Value as it was.
                _period.Checked = value != null && value.Count > 0;
                // Each entry sets the picker to the first day of that month, so with several
                // entries the last one wins. A key outside 1 to 12 makes DateTime throw.
                foreach (var p in value ?? new Dictionary<int, int>())
                    _period.Value = new DateTime(p.Value, p.Key, 1);
            }
        }

        public List<FinanceSummary> GetData()
        {
            // All handlers add to this one list; with no handler the result stays empty.
            var data = new List<FinanceSummary>();
            if (DataNeeded != null) DataNeeded(data);
            return data;
        }
    }
}
