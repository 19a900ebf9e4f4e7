/*
 * Theme that, each time a form it was applied to becomes active, writes its lavender colour into
 * the desktop window manager's colorization settings, but only while composition is enabled.
 */
using System.Drawing;
using Qualetec.Windows.Forms;
using System;

namespace Qualetec.Windows.Theme
{
    public class Lavender : Theme
    {
        public Lavender()
        {
            Color = Color.Lavender;
        }

        public override void ApplyTheme(QualetecForm form)
        {
            form.Activated += form_Activated;
        }

        void form_Activated(object sender, EventArgs e)
        {
            if (DwmIsCompositionEnabled())
            {
                DWM_COLORIZATION_PARAMS parameters;
                DwmGetColorizationParameters(out parameters);

                // Only Color1 is replaced; the other fields read by DwmGetColorizationParameters
                // are written back unchanged.
                parameters.Color1 = (uint)this.Color.ToArgb();
                DwmSetColorizationParameters(ref parameters, 1);
            }
        }
    }
}
