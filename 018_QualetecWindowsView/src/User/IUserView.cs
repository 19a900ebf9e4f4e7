/*
 * Defines a mode-aware, bindable user screen that exposes its form.
 */
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.User
{
    public interface IUserView : IModeView,IControlDataBinding
    {
        IUserControl User { get; }
    }
}
