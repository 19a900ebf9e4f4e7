namespace Qualetec.Windows.Controls.Panel
{
    /// <summary>
    /// The panel the Qualetec controls are laid out on.
    /// </summary>
    public class QualetecPanel : System.Windows.Forms.Panel
    {
    }

    /// <summary>
    /// The table layout panel the Qualetec controls are laid out on.
    /// </summary>
    public class QualetecTableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
    }
}
