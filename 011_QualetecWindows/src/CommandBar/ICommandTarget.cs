/*
 * Defines menu and toolbar styles plus a target that executes or queries command states.
 */
namespace Qualetec.Windows.CommandBar
{
    public enum CommandBarStyle
    {
        Menu,
        ToolBar
    }

    public interface ICommandTarget
    {
        bool Execute(CommandState commandState);

        bool QueryStatus(CommandState commandState);
    }
}
