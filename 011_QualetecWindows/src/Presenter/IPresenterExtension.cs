/*
 * Exposes a read-only control provider name for presenter extensions.
 */
namespace Qualetec.Windows.Presenter
{
    public interface IPresenterExtension
    {
        string ControlProvider { get; }
    }
}
