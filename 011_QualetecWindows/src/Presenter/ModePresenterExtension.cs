/*
 * Lets a plugin provider attach behaviour to a presenter. The creator builds a new TExtension on
 * every ApplyExtension call and hands it the presenter, so no extension state survives between
 * calls.
 */
using Qualetec.Windows.Plugins;

namespace Qualetec.Windows.Presenter
{
    public abstract class ModePresenterExtension
    {
        public abstract void ApplyExtension(IPresenter presenter);
    }

    public class ModePresenterExtensionCreator<TExtension> : PluginExtension, IModePresenterExtensionCreator
        where TExtension : ModePresenterExtension, new()
    {
        public ModePresenterExtensionCreator(string provider) : base(provider)
        {

        }

        public void ApplyExtension(IPresenter presenter)
        {
            TExtension extension = new TExtension();
            extension.ApplyExtension(presenter);
        }
    }
}
