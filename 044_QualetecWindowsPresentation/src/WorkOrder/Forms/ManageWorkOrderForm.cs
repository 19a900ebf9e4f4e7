/*
 * Find work orders; convert the selected one to an invoice or duplicate it.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.WorkOrder.Controls;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Forms
{
    public class ManageWorkOrderForm : SearchForm, IManageWorkOrderView
    {
        private readonly FindWorkOrderControl _search = new FindWorkOrderControl();
        private readonly WorkOrderGrid _grid = new WorkOrderGrid();
        private readonly Button _convert, _duplicate;

        public ManageWorkOrderForm()
        {
            // The search criteria go in the first slot of the search layout and the grid in the
            // second.
            Arrange(_search, _grid);
            // The lambda reads the ConvertToInvoice event when it runs, not now; at construction
            // no handler can be attached yet.
            _convert = Action("Convert to &invoice", () => ConvertToInvoice);
            _duplicate = Action("D&uplicate", () => Duplicate);
        }

        public event EventHandler ConvertToInvoice;
        public event EventHandler Duplicate;

        public IFindWorkOrderControl FindWorkOrderControl { get { return _search; } }
        public IWorkOrderGrid WorkOrderGrid { get { return _grid; } }
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        /// <summary>
        /// Convert and Duplicate each have their own setter; the grid's edit and delete flags go to
        /// the grid instead.
        /// </summary>
        public bool AllowConvertToInvoice { set { _convert.Enabled = value; } }
        public bool AllowDuplicate { set { _duplicate.Enabled = value; } }
    }
}
