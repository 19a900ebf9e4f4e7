/*
 * Theme that sets a form's background to seashell and gives its menu and tool strips a seashell
 * background with maroon text; the form's own text colour is left as it is.
 */
using System.Drawing;
using Qualetec.Windows.Forms;

using DM = System.Windows.Forms;

namespace Qualetec.Windows.Theme
{
    public class SeaShell : Theme
    {
        private Color _foreColor;

        public SeaShell()
        {
            Color = Color.SeaShell;
            _foreColor = Color.Maroon;
        }

        public override void ApplyTheme(QualetecForm form)
        {
            // Mainform
            form.BackColor = this.Color;

            // Only the form's direct child controls are visited, so strips nested in containers
            // are not themed.
            foreach (DM.Control control in form.Controls)
            {
                if (control is DM.MenuStrip)
                {
                    control.BackColor = this.Color;
                    control.ForeColor = _foreColor;
                }

                if (control is DM.ToolStrip)
                {
                    control.BackColor = this.Color;
                    control.ForeColor = _foreColor;
                }
            }
        }
    }
}
