/*
 * Edit a line item.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.LineItem.Controls;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.Presentation.LineItem.Forms
{
    /// <summary>
    /// This form shares LineItemFormBuilder, which chooses it when editing a line that is not a
    /// text heading.
    /// </summary>
    [AutoFormSettings(Title = "Line Item", FormBuilder = typeof(LineItemFormBuilder))]
    public class LineItemForm : ModeForm, ILineItemView
    {
        private readonly LineItemControl _lineItem;

        public LineItemForm()
        {
            // Reuses the same LineItemControl as the add form, without the product list.
            _lineItem = Part("Line item", new LineItemControl());
        }

        public ILineItemControl LineItemControl { get { return _lineItem; } }

        public override void PrepareView()
        {
            // Loads the category and supplier lists before the base preparation, so the
            // presenter's values can select from them.
            _lineItem.Setup();
            base.PrepareView();
        }
    }
}
