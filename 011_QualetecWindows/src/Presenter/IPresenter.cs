using System;

namespace Qualetec.Windows.Presenter
{
    /// <summary>
    /// Controller or PresentationModel. Presenter is to handle the communication with service (business layer),
    /// to handle the passing of command and to handle the binding between model and view
    /// </summary>

    public interface IPresenter : IDisposable
    {
        #region Events

        event ExecuteItemHandler Executed;

        event ExecuteItemHandler<Args.ItemExecuteEventArgs> ItemExecuted;

        #endregion Events

        #region Methods

        void PreparePresenter();

        void ViewClosing();

        #endregion Methods
    }
}
