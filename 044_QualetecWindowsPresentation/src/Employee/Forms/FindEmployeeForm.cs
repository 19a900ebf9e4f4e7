/*
 * Find employees, or pick them (to assign to a job).
 */
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Employee.Controls;
using Qualetec.Windows.View.Employee;

namespace Qualetec.Windows.Presentation.Employee.Forms
{
    /// <summary>
    /// Shows the search criteria above the employee grid, plus an OK action that raises the Select
    /// button click. OK starts hidden, and DisplaySelect shows or hides it together with the grid's
    /// own select button, while AllowAcceptButton only enables or disables it. The other Display
    /// and Allow setters pass straight to the grid and have no getters.
    /// </summary>
    public class FindEmployeeForm : SearchForm, IFindEmployeeView
    {
        private readonly FindEmployeeControl _search = new FindEmployeeControl();
        private readonly EmployeeGrid _grid = new EmployeeGrid();
        private readonly Button _accept;

        public FindEmployeeForm()
        {
            Arrange(_search, _grid);
            _accept = Action("&OK", () => (s, e) => RaiseButtonClick(ButtonType.Select));
            _accept.Visible = false;
        }

        /// <summary>
        /// One flag drives both select controls, so they are always shown or hidden together.
        /// </summary>
        public bool DisplaySelect { set { _grid.DisplaySelectButton = value; _accept.Visible = value; } }
        public bool DisplayAdd { set { _grid.DisplayAddButton = value; } }
        public bool DisplayEdit { set { _grid.DisplayEditButton = value; } }
        public bool DisplayDelete { set { _grid.DisplayDeleteButton = value; } }
        public bool AllowSelect { set { _grid.AllowSelect = value; } }
        public bool AllowAdd { set { _grid.AllowAdd = value; } }
        public bool AllowEdit { set { _grid.AllowEdit = value; } }
        public bool AllowDelete { set { _grid.AllowDelete = value; } }
        public bool AllowAcceptButton { set { _accept.Enabled = value; } }
        public IFindEmployeeControl SearchControl { get { return _search; } }
        public IEmployeeGrid EmployeeGrid { get { return _grid; } }
    }
}
