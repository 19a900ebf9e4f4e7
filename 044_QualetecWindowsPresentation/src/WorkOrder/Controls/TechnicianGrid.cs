/*
 * The technicians assigned to a work order; several may be selected (to unassign them).
 */
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.WorkOrder;

namespace Qualetec.Windows.Presentation.WorkOrder.Controls
{
    public class TechnicianGrid : GridControl<EmployeeJob>, IWorkOrderTechnicianGrid
    {
        public TechnicianGrid()
        {
            // Allowing several rows to be selected is what lets SelectedEmployeeJobs return more
            // than one job.
            GridResult.MultiSelect = true;
        }

        /// <summary>
        /// SelectedEmployeeJob gives the base grid's single current item.
        /// </summary>
        public EmployeeJob SelectedEmployeeJob { get { return Selected; } }

        public EmployeeJob[] SelectedEmployeeJobs
        {
            // OfType skips selected rows that are not bound to an EmployeeJob, such as a null
            // bound item. The result is an empty array when nothing is selected.
            get { return GridResult.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<EmployeeJob>().ToArray(); }
        }
    }
}
