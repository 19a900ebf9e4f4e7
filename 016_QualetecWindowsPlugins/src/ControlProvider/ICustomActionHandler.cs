/*
 * Runs a named custom action, with or without dialog properties passed along.
 */
using Qualetec.Windows.Plugins.Dialogs;

namespace Qualetec.Windows.Plugins.ControlProvider
{
    public interface ICustomActionHandler
    {
        void CustomAction(string sActionName);

        void CustomAction(string sActionName, DialogProperties oProperties);
    }
}
