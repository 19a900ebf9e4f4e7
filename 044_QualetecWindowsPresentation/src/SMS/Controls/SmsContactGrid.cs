/*
 * The contacts to pick SMS recipients from; several may be selected. FilterSource, when set, is
 * the list shown instead of the full source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.SMS;

namespace Qualetec.Windows.Presentation.SMS.Controls
{
    /// <summary>
    /// Grid for picking SMS recipients, with multi-row selection. A filtered list can be bound in
    /// place of the full source.
    /// </summary>
    public class SmsContactGrid : GridControl<ContactSummary>, ISmsContactGrid
    {
        private AsyncBindingList<ContactSummary> _filter;

        public SmsContactGrid()
        {
            GridResult.MultiSelect = true;
            DisplayButtons = false;
        }

        public IEnumerable<ContactSummary> SelectedContacs
        {
            // Maps the selected rows to their bound contacts, skips any row not bound to a
            // ContactSummary, and copies the result into a list.
            get { return GridResult.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<ContactSummary>().ToList(); }
        }

        public IEnumerable<ContactSummary> Contacts
        {
            // All rows currently shown; once a filter is bound, these are the filtered contacts
            // only.
            get { return GridResult.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<ContactSummary>().ToList(); }
        }

        public AsyncBindingList<ContactSummary> FilterSource
        {
            // Created on first read but not bound to the grid; only the setter binds a list.
            get { return _filter ?? (_filter = new AsyncBindingList<ContactSummary>(this)); }
            set
            {
                _filter = value;
                // A null clears the stored filter but leaves the grid on whatever source it was
                // showing.
                if (value != null) GridResult.DataSource = value;
            }
        }
    }
}
