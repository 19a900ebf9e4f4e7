namespace Qualetec.Windows.Plugins.Dialogs
{
    /// <summary>
    /// Settings a plugin item or a custom action may pass along for the dialog it opens. Callers
    /// pass it on only; none reads a setting from it.
    /// </summary>
    public class DialogProperties
    {
    }
}
