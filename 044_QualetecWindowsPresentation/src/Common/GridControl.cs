/*
 * The plain grid behind every grid view: a QualetecGrid whose result grid shows the source that
 * CreateSource hands out, one auto-generated column per property. CurrentRow selects the row whose
 * Id matches; Selected is the record of the current row.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Presentation.Common
{
    public class GridControl<T> : QualetecGrid, IControlDataBinding, ISynchronizeControlInvoke
    {
        private AsyncBindingList<T> _source;

        public GridControl()
        {
            GridResult = new QualetecDataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            Controls.Add(GridResult);
            GridResult.BringToFront();
            Setup();
        }

        public AsyncBindingList<T> CreateSource()
        {
            _source = new AsyncBindingList<T>(this);
            GridResult.DataSource = _source;
            return _source;
        }

        public T Selected
        {
            get
            {
                // the rows may be cleared or refilled while a search runs: a position left past the list selects nothing
                var list = GridResult.DataSource == null ? null : (CurrencyManager)GridResult.BindingContext[GridResult.DataSource];
                return list != null && list.Position >= 0 && list.Position < list.Count && SelectedRecord is T ? (T)SelectedRecord : default(T);
            }
        }

        public Guid CurrentRow
        {
            set
            {
                var prop = typeof(T).GetProperty("Id");
                var row = GridResult.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => prop != null && value.Equals(prop.GetValue(r.DataBoundItem, null)));
                if (row != null)
                    GridResult.CurrentCell = row.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
            }
        }

        public SortOrder SortOrder
        {
            get { return Pagination.SortOrder; }
        }

        public string SortedMember
        {
            get { return Pagination.SortedMember; }
        }

        public void BeginDataBinding()
        {
            if (_source != null) _source.BeginBinding();
        }

        public void EndDataBinding()
        {
            if (_source != null) _source.EndBinding();
        }

        void ISynchronizeControlInvoke.ResumeLayout()
        {
            ResumeLayout();
        }
    }
}
