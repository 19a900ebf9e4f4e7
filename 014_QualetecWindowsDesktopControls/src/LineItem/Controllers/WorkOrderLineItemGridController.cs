/*
 * Keeps the WorkOrderLineItemGrid passed to its constructor and adds no other behaviour.
 */
namespace Qualetec.Windows.Desktop.Controls.LineItem.Controllers
{
    using System.Windows.Forms;

    public class WorkOrderLineItemGridController
    {
        private WorkOrderLineItemGrid _control;
        public WorkOrderLineItemGridController(WorkOrderLineItemGrid control)
        {
            _control = control;
        }
    }
}
