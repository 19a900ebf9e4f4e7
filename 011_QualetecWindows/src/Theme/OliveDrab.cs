/*
 * Theme that paints a form olive drab with white-smoke text, gives the form's menu and tool strips
 * the same colours, and sets QualetecButton text to olive drab.
 */
using System.Drawing;
using Qualetec.Windows.Forms;

namespace Qualetec.Windows.Theme
{
    public class OliveDrab : Theme
    {
        private Color _foreColor;
        private Color _buttonForeColor;

        public OliveDrab()
        {
            Color = Color.OliveDrab;
            _foreColor = Color.WhiteSmoke;
            _buttonForeColor = Color.OliveDrab;
        }

        public override void ApplyTheme(QualetecForm form)
        {
            form.BackColor = this.Color;
            form.ForeColor = _foreColor;

            // Only the form's direct children are visited, so controls inside panels or other
            // containers keep their colours. MenuStrip derives from ToolStrip, so a menu strip
            // passes both checks.
            foreach (System.Windows.Forms.Control control in form.Controls)
            {
                if (control is System.Windows.Forms.MenuStrip)
                {
                    control.BackColor = this.Color;
                    control.ForeColor = _foreColor;
                }

                if (control is System.Windows.Forms.ToolStrip)
                {
                    control.BackColor = this.Color;
                    control.ForeColor = _foreColor;
                }

                if (control is Controls.Button.QualetecButton)
                    control.ForeColor = _buttonForeColor;
            }
        }
    }
}
