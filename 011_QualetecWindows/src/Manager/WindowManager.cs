/*
 * Ties one screen's form to the application and its plugin helpers. The constructor registers the
 * manager, hooks the form's message event, creates an empty helper table and calls LoadExtensions
 * so subclasses can add helpers. Commands are bound to this manager before they run. Forms come
 * from a builder the subclass supplies, and are created and set up before being returned for Show.
 * Bulk operations on helpers go through the table in dictionary order and skip null entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.Plugins.ProviderHelpers;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Manager
{
    public abstract class WindowManager : IWindowManager, IPluginProvider
    {
        private FormHolder _currentForm;
        private Dictionary<Type, IPluginProviderHelper> _pluginHelpers;

        protected WindowManager(FormHolder formHolder)
        {
            // Registration uses Key, which depends only on the runtime type, so it needs no field
            // assigned below.
            ApplicationManager.Providers.Add(Key, this);

            _currentForm = formHolder;
            // A null holder is accepted: no message handler is attached and CurrentForm then
            // returns null.
            if (_currentForm != null) _currentForm.DisplayMessage += _currentForm_DisplayMessage;
            // The table must exist before LoadExtensions runs, because overrides add helpers to
            // it. The virtual call runs before a derived constructor's body, so fields set there
            // are still unassigned.
            _pluginHelpers = new Dictionary<Type, IPluginProviderHelper>();
            LoadExtensions();
        }

        private void _currentForm_DisplayMessage(Message message)
        {
            // Every message is shown as an informational box with a single OK button.
            MessageBox.Show(message.Body, message.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public FormHolder CurrentForm
        {
            get { return _currentForm; }
        }

        protected abstract FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null);
        public abstract IPresenter CreateAddPresenter(Command command);
        public abstract IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo);
        public abstract IPresenter CreateEditPresenter(Command command);
        public abstract IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo);
        public abstract IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo);
        public abstract IPresenter CreateSelectPresenter(Command command, ICommandInfo commandInfo);
        public abstract void PreparePlugin(FormBuilder FormBuilder);

        public string Key
        {
            // This is the short runtime type name without its namespace, so a subclass named
            // FooManager gets the key "FooManager".
            get { return GetType().Name; }
        }

        protected Dictionary<Type, IPluginProviderHelper> PluginHelper
        {
            get { return _pluginHelpers; }
        }

        public abstract bool AquireLock(Guid id);

        public virtual void Execute(Command command)
        {
            // The manager is assigned before Execute so the command runs against this instance.
            command.Manager = this;
            command.Execute();
        }

        public virtual FormBuilder BuildForm(IFormInformation formInfo, Command command = null)
        {
            // The builder is created and then set up before it is returned. Showing it is left to
            // a separate Show call.
            FormBuilder result = CreateFormBuilder(formInfo, command);
            result.Create();
            result.Setup();
            return result;
        }

        protected void AddOtherPluginHelper(PluginProviderHelper helper)
        {
            // Helpers are keyed by their runtime type, so adding a second helper of the same type
            // throws ArgumentException.
            _pluginHelpers.Add(helper.GetType(), helper);
        }

        public abstract void ReleaseLock(Guid id);


        public virtual void Show(FormBuilder formBuilder)
        {
            ApplicationManager.Show(formBuilder);
        }

        protected virtual void LoadExtensions()
        {
        }

        /// <summary>
        /// This explicit implementation is reachable only through IWindowManager, and it clears
        /// every helper.
        /// </summary>
        void IWindowManager.ReleaseProvider()
        {
            ProviderClear();
        }


        protected void ProviderClear()
        {
            foreach (IPluginProviderHelper helper in _pluginHelpers.Select(h => h.Value))
            {
                Clear(helper);
            }
        }

        protected void ProviderFill()
        {
            foreach (IPluginProviderHelper helper in _pluginHelpers.Select(h => h.Value))
            {
                Fill(helper);
            }
        }

        private void Fill(IPluginProviderHelper helper)
        {
            if (helper != null)
                helper.HelperFill();
        }

        private void Clear(IPluginProviderHelper helper)
        {
            if (helper != null)
                helper.Clear();
        }

        /// <summary>
        /// The default does nothing. Subclasses may override it to use the command information.
        /// </summary>
        public virtual void ProcessLockPolicy(Guid lockableId, ICommandInfo commandInfo)
        {
        }

        public abstract void ProcessLockPolicy(Guid id);

        public void ProviderInitialise(Plugin plugin)
        {
            // Both checks only decide whether the loop runs. An empty table gives no calls.
            if (_pluginHelpers != null && _pluginHelpers.Count > 0)
            {
                foreach (PluginProviderHelper helper in _pluginHelpers.Select(ph => ph.Value))
                {
                    InitializePluginProvider(helper, plugin);
                }
            }
        }

        public void ProviderFinalise(Plugin plugin)
        {
            if (_pluginHelpers != null && _pluginHelpers.Count > 0)
            {
                foreach (PluginProviderHelper helper in _pluginHelpers.Select(ph => ph.Value))
                {
                    FinalizePluginProvider(helper, plugin);
                }
            }
        }

        private void InitializePluginProvider(PluginProviderHelper helper, Plugin plugin)
        {
            if (helper != null) helper.HelperInitiase(plugin);
        }

        private void FinalizePluginProvider(PluginProviderHelper helper, Plugin plugin)
        {
            if (helper != null) helper.HelperFinalise(plugin);
        }
    }
}
