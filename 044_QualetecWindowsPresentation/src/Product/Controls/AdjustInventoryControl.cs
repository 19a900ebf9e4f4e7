/*
 * The stock adjustment: the stock grid above a remark.
 */
using System.Windows.Forms;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Controls
{
    /// <summary>
    /// Stock adjustment panel: the inventory grid fills whatever space the bottom-docked remark box
    /// and its label leave.
    /// </summary>
    public class AdjustInventoryControl : UserControl, IAdjustInventoryControl
    {
        private readonly InventoryGrid _grid = new InventoryGrid { Dock = DockStyle.Fill };
        private readonly TextBox _remark = new TextBox { Dock = DockStyle.Bottom };

        public AdjustInventoryControl()
        {
            Controls.Add(_grid);
            Controls.Add(_remark);
            Controls.Add(new Label { Text = "Remark", Dock = DockStyle.Bottom, AutoSize = true });
        }

        /// <summary>
        /// The concrete grid for code in this assembly; the public property below gives the
        /// interface.
        /// </summary>
        internal InventoryGrid Grid { get { return _grid; } }
        public IInventoryGrid InventoryGrid { get { return _grid; } }
        /// <summary>
        /// Read-only: the remark is only taken from the box.
        /// </summary>
        public string Remark { get { return _remark.Text; } }
    }
}
