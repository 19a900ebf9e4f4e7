/*
 * Describes the employee search form hosting a search control and an employee grid, with
 * write-only Display and Allow switches for select, add, edit and delete.
 */
namespace Qualetec.Windows.View.Employee
{
    using Qualetec.Windows.Interfaces;
    using Qualetec.Windows.Plugins.ControlProvider;
    using Qualetec.Windows.Plugins.Interfaces;

    public interface IFindEmployeeView : ISearchView, IView, IFormHandler, ISuspendEvents, ICustomPropertyHandler, ICustomActionHandler
    {
        bool DisplaySelect { set; }

        bool DisplayAdd { set; }
        
        bool DisplayEdit { set; }

        bool DisplayDelete { set; }

        bool AllowSelect { set;}
        
        bool AllowAdd { set; }
        
        bool AllowEdit { set; }

        bool AllowDelete { set; }
        
        /// <summary>
        /// AllowAcceptButton has no Display counterpart among these switches.
        /// </summary>
        bool AllowAcceptButton { set; }

        IFindEmployeeControl SearchControl { get; }

        IEmployeeGrid EmployeeGrid { get; }
    }
}
