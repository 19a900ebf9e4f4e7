/*
 * Add/edit receive items.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.PurchaseOrder.Controls;
using Qualetec.Windows.View.PurchaseOrder;

namespace Qualetec.Windows.Presentation.PurchaseOrder.Forms
{
    /// <summary>
    /// Single-purpose add/edit form. Its builder creates this form whatever the form type or mode.
    /// </summary>
    [AutoFormSettings(Title = "Receive Items", FormBuilder = typeof(ReceiveItemFormBuilder))]
    public class ReceiveItemForm : ModeForm, IReceiveItemView
    {
        private readonly ReceiveItemControl _receiveItem;

        public ReceiveItemForm()
        {
            _receiveItem = Part("Receive items", new ReceiveItemControl());
        }

        public IReceiveItemControl ReceiveItem { get { return _receiveItem; } }

        /// <summary>
        /// Loads the receive item control's data through Setup, then hands over to the base
        /// preparation.
        /// </summary>
        public override void PrepareView()
        {
            _receiveItem.Setup();
            base.PrepareView();
        }
    }
}
