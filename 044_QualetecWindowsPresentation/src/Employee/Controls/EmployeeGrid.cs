/*
 * The employee list; several rows may be selected (to assign them to a job).
 */
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presentation.Employee.Controls
{
    /// <summary>
    /// An employee grid with multi-row selection turned on in the constructor.
    /// </summary>
    public class EmployeeGrid : GridControl<DorlaBex.Service.Common.DTO.Employee>, IEmployeeGrid
    {
        public EmployeeGrid()
        {
            GridResult.MultiSelect = true;
        }

        public DorlaBex.Service.Common.DTO.Employee SelectedEmployee { get { return Selected; } }

        public DorlaBex.Service.Common.DTO.Employee[] SelectedEmployees
        {
            // Keeps only the selected rows that are bound to an Employee and drops the rest. No
            // selection gives an empty array.
            get { return GridResult.SelectedRows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem).OfType<DorlaBex.Service.Common.DTO.Employee>().ToArray(); }
        }
    }
}
