/*
 * One vehicle preference: whether a new vehicle replaces the existing one.
 */
using Qualetec.Windows.Common.Plugins;

namespace Qualetec.Windows.View.Preference {
    public interface IVehicleSettingControl : IPreferenceSettingControl {
        bool ReplaceExistingWithNewVehicle { get; set; }
    }
}
