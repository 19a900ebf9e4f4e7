/*
 * Preferences are bound in, a setting control is attached through PreferenSetting and read back
 * via SettingControl, and edited values are collected with GetPrefValues.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.View.Preference {
    public interface IPreferenceControl : IControlDataBinding {
        void BindPreferences(List<IPreference> _preferences);

        IPreferenceSettingControl SettingControl { get; }
        void PreferenSetting(IPreferenceSettingControl settingControl);

        IPreferenceValue[] GetPrefValues();

        /// <summary>
        /// This property is write-only, so the control can be told the save state but cannot report
        /// it.
        /// </summary>
        bool ValueSaved { set; }
    }
}
