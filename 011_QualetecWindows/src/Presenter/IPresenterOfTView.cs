/*
 * Extends IPresenter with a read-only view typed as TView.
 */
using Qualetec.Windows;

namespace Qualetec.Windows.Presenter
{
    public interface IPresenter<TView> : IPresenter
    {
        #region Properties

        TView View { get; }

        #endregion Properties
    }
}
