/*
 * Asks which kind of product to add. The stock item choice is offered only when AllowInventoryItem
 * is set; OK returns the chosen ProductType.
 */
using System.Windows.Forms;

namespace Qualetec.Windows.Presentation.Product.Forms
{
    public class frmProductType : Form
    {
        private readonly RadioButton _inventory = new RadioButton { Name = "rbInventory", Text = "Stock item", AutoSize = true };
        /// <summary>
        /// Non-stock starts checked, so OK without any other choice returns NonInventory.
        /// </summary>
        private readonly RadioButton _nonInventory = new RadioButton { Name = "rbNonInventory", Text = "Non-stock item", AutoSize = true, Checked = true };
        private readonly RadioButton _service = new RadioButton { Name = "rbService", Text = "Service item", AutoSize = true };
        private readonly RadioButton _kit = new RadioButton { Name = "rbKit", Text = "Kit", AutoSize = true };

        public frmProductType()
        {
            Text = "Product Type";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            // With ShowDialog, each button's DialogResult closes the dialog with that result.
            // AcceptButton and CancelButton map Enter and Esc to the same buttons.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            // All four radio buttons share one container, so checking one unchecks the others.
            panel.Controls.AddRange(new Control[] { _inventory, _nonInventory, _service, _kit, buttons });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(240, 190);
        }

        /// <summary>
        /// Starts true to match the Stock item button, which is visible by default.
        /// </summary>
        private bool _allowInventory = true;

        public bool AllowInventoryItem
        {
            get { return _allowInventory; }
            // Sets the flag and the Stock button's visibility together. Hiding the button while it
            // is checked moves the check to Non-stock, so a hidden choice cannot stay selected.
            set { _allowInventory = _inventory.Visible = value; if (!value && _inventory.Checked) _nonInventory.Checked = true; }
        }

        public TordeMex.ProductType ProductType
        {
            get
            {
                // The flag is checked again here. For example, Stock checked with
                // AllowInventoryItem false skips all three tests and falls through to
                // NonInventory.
                if (_inventory.Checked && AllowInventoryItem) return TordeMex.ProductType.Inventory;
                if (_service.Checked) return TordeMex.ProductType.Service;
                if (_kit.Checked) return TordeMex.ProductType.Kit;
                return TordeMex.ProductType.NonInventory;
            }
        }
    }
}
