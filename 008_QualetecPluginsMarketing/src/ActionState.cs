/*
 * States an action can end in, from None through Error, Warning, Added and Completed.
 */
namespace Qualetec.Plugins.Marketing
{
    public enum ActionState
    {
        None = 0,
        Error = 1,
        Warning = 2,
        Added = 3,
        Completed = 4,
    }
}
