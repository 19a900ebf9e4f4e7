/*
 * Add line items: pick products from the list (Normal) or key in a custom item (Custom).
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.LineItem.Controls;
using Qualetec.Windows.View;
using Qualetec.Windows.View.LineItem;

namespace Qualetec.Windows.Presentation.LineItem.Forms
{
    /// <summary>
    /// This form uses the same builder as LineItemForm and TextHeadingForm; that builder picks
    /// among the three.
    /// </summary>
    [AutoFormSettings(Title = "Line Item", FormBuilder = typeof(LineItemFormBuilder))]
    public class AddLineItemForm : ModeForm, IAddLineItemView
    {
        private readonly ProductSelectionGrid _products;
        private readonly LineItemControl _lineItem;
        /// <summary>
        /// The Products option starts checked, so AddMode reads Product until the user or presenter
        /// changes it.
        /// </summary>
        private readonly RadioButton _normal = new RadioButton { Text = "&Products", Checked = true, AutoSize = true };
        private readonly RadioButton _custom = new RadioButton { Text = "C&ustom item", AutoSize = true };

        public AddLineItemForm()
        {
            // The constructor creates the product grid part before the line item part.
            _products = Part("Products", new ProductSelectionGrid());
            _lineItem = Part("Line item", new LineItemControl());
            var modes = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            modes.Controls.Add(_normal);
            modes.Controls.Add(_custom);
            Controls.Add(modes);
            // Both radio buttons sit in one container, so they exclude each other. CheckedChanged
            // fires on the button being cleared as well as the one being checked; testing Checked
            // makes only the newly checked button raise its event.
            _normal.CheckedChanged += (s, e) => { if (_normal.Checked && Normal != null) Normal(this, e); };
            _custom.CheckedChanged += (s, e) => { if (_custom.Checked && Custom != null) Custom(this, e); };
            ClientSize = new System.Drawing.Size(720, 560);
            // Names the grid's grandparent container, which depends on Part nesting the grid
            // exactly two levels below it.
            _products.Parent.Parent.Name = Qualetec.Windows.Common.PluginControl.LineItem.TabProducts;   // plug-ins add their product pages here
        }

        public event EventHandler Custom;
        public event EventHandler Normal;

        public ISelectedControl<DorlaBex.Service.Common.DTO.LineItem> SelectedGrid { get { return _products; } }
        public ILineItemControl LineItemControl { get { return _lineItem; } }

        public LineItemMode AddMode
        {
            get { return _custom.Checked ? LineItemMode.Custom : LineItemMode.Product; }
            // Any value other than Custom selects Products. Changing the value from code raises
            // Custom or Normal, just as a click does.
            set { _custom.Checked = value == LineItemMode.Custom; _normal.Checked = !_custom.Checked; }
        }

        public override void PrepareView()
        {
            // Fills the category and supplier lists before the base preparation runs.
            _lineItem.Setup();
            base.PrepareView();
        }
    }
}
