/*
 * The preference form combines mode, form and custom handler contracts with data binding, and
 * exposes its inner preference control and collected values.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;

namespace Qualetec.Windows.View.Preference {
    public interface IPreferenceView : IModeView, IFormHandler, ICustomPropertyHandler, ICustomActionHandler, IControlDataBinding {
        IPreferenceControl PreferenceControl { get; }

        IPreferenceValue[] GetPrefValues();
    }
}
