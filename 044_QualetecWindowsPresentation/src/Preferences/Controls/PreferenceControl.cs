/*
 * The preference pages, one tab each: BindPreferences adds a plain value page per preference,
 * PreferenSetting adds a page a plug-in made. Only the plain pages hand their changed values over
 * (a plug-in page's GetValues is not supported; it keeps its own settings).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Model;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.Preference;

namespace Qualetec.Windows.Presentation.Preferences.Controls
{
    /// <summary>
    /// Tab container for preference setting pages; each page's Changed is re-raised as this
    /// control's own, and the dirty, saved and binding calls fan out to every setting control on
    /// every tab.
    /// </summary>
    public class PreferenceControl : UserControl, IPreferenceControl
    {
        private readonly TabControl _pages = new TabControl { Dock = DockStyle.Fill };

        public PreferenceControl()
        {
            Controls.Add(_pages);
            Dock = DockStyle.Fill;
        }

        public event EventHandler Changed;

        private IEnumerable<IPreferenceSettingControl> Settings
        {
            // Walks every tab page and yields each child that implements the setting interface,
            // whether plain or plug-in.
            get { return _pages.TabPages.Cast<TabPage>().SelectMany(p => p.Controls.OfType<IPreferenceSettingControl>()); }
        }

        public void BindPreferences(List<IPreference> _preferences)
        {
            foreach (var preference in _preferences)
            {
                var page = new PreferenceSettingControl { Preference = preference, Title = preference.Title ?? preference.Name, PreferenceType = preference.PreferenceType };
                page.Setup();
                // Re-raised with this control as sender, so listeners subscribe once here rather
                // than on each page.
                page.Changed += (s, e) => { if (Changed != null) Changed(this, e); };
                PreferenSetting(page);
            }
        }

        public IPreferenceSettingControl SettingControl
        {
            // Null when no tab is selected; otherwise the first setting control on the selected
            // tab.
            get { return _pages.SelectedTab == null ? null : _pages.SelectedTab.Controls.OfType<IPreferenceSettingControl>().FirstOrDefault(); }
        }

        public void PreferenSetting(IPreferenceSettingControl settingControl)
        {
            // The setting control must be a Control; the cast throws InvalidCastException
            // otherwise.
            var control = (Control)settingControl;
            var page = new TabPage(settingControl.Title ?? settingControl.Name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            _pages.TabPages.Add(page);
        }

        public IPreferenceValue[] GetPrefValues()
        {
            // Only dirty plain pages count, and each one contributes all of its values, not just
            // the edited ones.
            return Settings.OfType<PreferenceSettingControl>().Where(s => s.IsDirty).SelectMany(s => s.GetValues()).ToArray();
        }

        public bool ValueSaved
        {
            set
            {
                // Setting false leaves the dirty flags as they are.
                if (value)
                    foreach (var setting in Settings) setting.IsDirty = false;
            }
        }

        public void BeginDataBinding()
        {
            foreach (var setting in Settings) setting.BeginDataBinding();
        }

        public void EndDataBinding()
        {
            foreach (var setting in Settings) setting.EndDataBinding();
        }
    }
}
