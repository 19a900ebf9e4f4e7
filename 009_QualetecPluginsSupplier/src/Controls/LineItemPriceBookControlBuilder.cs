using System.Windows.Forms;
using Qualetec.Windows.Plugins.Builder;

namespace Qualetec.Plugins.Supplier.Controls
{
    /// <summary>
    /// To create instance of <see cref="LineItemPriceBookControl"/>.
    /// </summary>
    public class LineItemPriceBookControlBuilder : ControlBuilder
    {
        public override Control Create()
        {
            return new LineItemPriceBookControl { Dock = DockStyle.Fill };
        }
    }
}
