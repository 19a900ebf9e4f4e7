/*
 * The contacts to pick e-mail recipients from; several may be selected. FilterSource, when set,
 * is the list shown instead of the full source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Email;

namespace Qualetec.Windows.Presentation.Email.Controls
{
    public class EmailContactGrid : GridControl<ContactSummary>, IEmailContactGrid
    {
        private AsyncBindingList<ContactSummary> _filter;

        public EmailContactGrid()
        {
            GridResult.MultiSelect = true;
            DisplayButtons = false;
        }

        public IEnumerable<ContactSummary> SelectedContacs
        {
            get { return GridResult.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<ContactSummary>().ToList(); }
        }

        public AsyncBindingList<ContactSummary> FilterSource
        {
            get { return _filter; }
            set
            {
                _filter = value;
                if (value != null) GridResult.DataSource = value;
            }
        }
    }
}
