namespace Qualetec.Windows.Presenter
{
    /// <summary>
    /// Creates the extension for mode presenters.
    /// </summary>
    public interface IModePresenterExtensionCreator: IPresenterExtension
    {
        void ApplyExtension(IPresenter presenter);
    }
}
