/*
 * Edits the preferences. Every preference is loaded from the preference service and bound to the
 * view, which gives each its own page; a preference whose type a plug-in claims (IPluginPreference)
 * gets the page that plug-in's creator makes instead. Saving sends the changed values back as one
 * update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Common.Plugins;
using Qualetec.Windows.Common.Presenter;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.View.Preference;

namespace Qualetec.Windows.Presenter.Preference
{
    /// <summary>
    /// Presenter for the preferences screen. ProcessDataTobeSaved stores the view's values in
    /// _values, and Execute sends what was stored there.
    /// </summary>
    public class EditPreferencePresenter : ModePresenter<IPreferenceView>
    {
        /// <summary>
        /// Null until ProcessDataTobeSaved first runs; Execute reads whatever that step last
        /// stored.
        /// </summary>
        private IPreferenceValue[] _values;

        public override event ExecuteItemHandler Executed;

        public EditPreferencePresenter(IPreferenceView view)
            : base(view)
        {
        }

        protected override void InitializeData()
        {
            // On failure nothing is bound, and base.InitializeData and SetTitle are skipped.
            var response = Agent.PreferenceService.FindPreference(new FindPreferenceRequest());
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load preferences");
                return;
            }
            var plugins = ApplicationManager.Plugins.Values.OfType<IPluginPreference>().ToList();
            View.BeginDataBinding();
            // Preferences whose type no plugin claims go to the general binding. With no plugins,
            // All is true for every preference, so all of them are bound here.
            View.PreferenceControl.BindPreferences(response.Preferences
                .Where(p => plugins.All(pp => pp.PreferenceType != p.PreferenceType)).Cast<IPreference>().ToList());
            foreach (var plugin in plugins)
            {
                // A plugin whose type matches no preference is skipped; when several preferences
                // share a type, only the first is used.
                var preference = response.Preferences.FirstOrDefault(p => p.PreferenceType == plugin.PreferenceType);
                if (preference == null)
                    continue;
                // The creator is built by reflection from its type, so that type needs a public
                // parameterless constructor and must derive from PreferenceCreator, or the cast
                // throws.
                var creator = (PreferenceCreator)Activator.CreateInstance(plugin.PreferenceCreator);
                var control = creator.Create(preference);
                control.Setup();
                View.PreferenceControl.PreferenSetting(control);
            }
            View.EndDataBinding();
            base.InitializeData();
            SetTitle();
        }

        protected override bool IsDataValid(NotifyType notifyType)
        {
            // With no plug-in setting control shown, only the base checks apply.
            var setting = View.PreferenceControl.SettingControl;
            return base.IsDataValid(notifyType) && (setting == null || setting.IsValid());
        }

        protected override void ProcessDataTobeSaved()
        {
            _values = View.GetPrefValues();
        }

        protected override bool Execute()
        {
            // OfType keeps only PreferenceValue instances; any other IPreferenceValue from the
            // view is not sent.
            var response = Agent.PreferenceService.UpdatePreferenceValue(new UpdatePreferenceValueRequest
            {
                PreferenceValues = _values.OfType<PreferenceValue>().ToArray()
            });
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save preferences");
            }
            return response.Success;
        }

        protected override void OnSaved()
        {
            View.PreferenceControl.ValueSaved = true;
            if (Executed != null)
            {
                // Guid.Empty is passed because the preferences are saved as a set, not as one
                // record.
                Executed(Guid.Empty);
            }
        }

        protected override void SetTitle()
        {
            View.Title = "Edit Preferences";
        }
    }
}
