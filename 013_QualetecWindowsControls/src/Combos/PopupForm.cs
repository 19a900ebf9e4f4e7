/*
 * Starts at zero size; its Grid property casts the first child control to a grid, giving null
 * otherwise.
 */
using System.Windows.Forms;
using System.Drawing;
namespace Qualetec.Windows.Controls.Combos
{
    public class PopupForm : Form
    {
        public PopupForm()
        {
            this.Size = new Size(0, 0);
        }

        public Grid.QualetecGrid Grid
        {
            get { return this.Controls[0] as Grid.QualetecGrid; }
        }
    }
}
