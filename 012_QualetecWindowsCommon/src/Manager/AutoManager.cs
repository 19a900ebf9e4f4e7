/*
 * Manages forms whose plugin tabs, extensions and menu bars are attached by helpers keyed by this
 * manager's Key, and guards record editing with server-side record locks. The constructor
 * registers the three helpers and loads every plugin that targets this Key into them.
 * PreparePlugin is then run for each new form builder, pointing the helpers at that form and
 * refilling them. Lock calls go through the company service, and a lock refusal or release failure
 * is only reported to the user as a warning. The add, edit, search and select presenter factories
 * all refuse.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.Plugins.ProviderHelpers;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Plugins.ProviderHelpers;
using Qualetec.Windows.Presenter;
using System.Windows.Forms;

namespace Qualetec.Windows.Common.Manager
{
    /// <summary>
    /// A window manager that creates GenForms.
    /// </summary>
    public abstract class AutoManager : WindowManager, IAutoManager
    {
        #region Constructors

        /// <summary>
        /// Used by inheriting classes
        /// </summary>
        /// <param name="formHolder"></param>
        protected AutoManager(FormHolder formHolder)
            : base(formHolder)
        {
            // FillPlugins looks these helpers up by their type, so all three must be added before
            // it runs.
            AddOtherPluginHelper(new PluginProviderHelperTab(Key));
            AddOtherPluginHelper(new PluginProviderHelperExtension(Key));
            AddOtherPluginHelper(new PluginProviderHelperMenuBar(Key));

            FillPlugins();
        }

        /// <summary>
        /// Guid.Empty returns true without asking the service. Otherwise the return value is
        /// whether the service applied the lock.
        /// </summary>
        public override bool AquireLock(Guid id)
        {
            if (id != Guid.Empty)
            {
                IRecordLockService recordLockService = Agent.CompanyService;

                RecordLockResponse lockResponse = recordLockService.AcquireLock(new RecordLockRequest
                {
                    RecordLockId = id
                });

                // Check to see there was not an existing lockout from another file,
                // if so display a warning to that inccur 
                if (!lockResponse.LockApplied)
                {
                    // {0} appears twice, so the lowercased form name fills both the record noun
                    // and the closing "view this" phrase. The lock time is converted to local time
                    // for display.
                    ApplicationManager.MessageShowWarning(String.Format("The {0} is already opened by {1} at {2}. You can only view this {0}"
                                                                                    , CurrentForm.FormName.ToLower()
                                                                                    , lockResponse.LockedBy
                                                                                    , lockResponse.LockedAt.ToLocalTime())
                                                                                    , "Record lock");
                }

                return lockResponse.LockApplied;
            }
             // Guid.Empty counts as lockable without a server call.
             return true;
        }

        /// <summary>
        /// Guid.Empty is skipped. A failed release only shows the service's own message as a
        /// warning and does not throw.
        /// </summary>
        public override void ReleaseLock(Guid id)
        {
            if (id != Guid.Empty)
            {
                IRecordLockService recordLockService = Agent.CompanyService;

                RecordReleaseLockResponse lockResponse = recordLockService.ReleaseLock(new RecordReleaseLockRequest
                {
                    RecordLockId = id
                });

                // Check to see the lock was released,
                // if not display a warning
                if (!lockResponse.Success)
                {
                    ApplicationManager.MessageShowWarning(lockResponse.Message, "Unable to release locking");
                }
            }
        }

        /// <summary>
        /// Rather than refusing a locked record, this opens it through a ViewCommand built from the
        /// id alone. Guid.Empty does nothing.
        /// </summary>
        public override void ProcessLockPolicy(Guid id)
        {
            if (id != Guid.Empty)
            {
                // Attempt to get handed a already opened view window
                // The existing view command will check to see if the id is already opened by the form
                // and handed that window hand instead of opening another.
                Execute(new ViewCommand(new ViewCommandInfo {UniqueId = id}));
            }
        }

        /// <summary>
        /// The id only decides whether anything runs. The ViewCommand is built from the caller's
        /// commandInfo, so that info must already identify the record.
        /// </summary>
        public override void ProcessLockPolicy(Guid id, ICommandInfo commandInfo)
        {
            if (id != Guid.Empty)
            {
                Execute(new ViewCommand(commandInfo));
            }

        }

        /// <summary>
        /// The helpers are cleared before their parent changes, so content from the previous form
        /// is not carried over. They are refilled only after all three point at the new builder's
        /// form.
        /// </summary>
        public override void PreparePlugin(FormBuilder builder)
        {
            ProviderClear();

            PluginHelper[typeof(PluginProviderHelperTab)].ParentObject = builder.Form;
            PluginHelper[typeof(PluginProviderHelperExtension)].ParentObject = builder.Form;
            PluginHelper[typeof(PluginProviderHelperMenuBar)].ParentObject = builder.Form;

            ProviderFill();
        }

        // A manager overrides only the builders and presenters of the commands it serves; the
        // others refuse.
        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            throw new NotSupportedException();
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            throw new NotSupportedException();
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotSupportedException();
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            throw new NotSupportedException();
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotSupportedException();
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotSupportedException();
        }

        public override IPresenter CreateSelectPresenter(Command command, ICommandInfo commandInfo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each registered plugin is checked separately. A plugin initialises a helper only when at
        /// least one of its tabs, extensions or menu bars names this manager's Key as its provider,
        /// so one plugin may feed one, two or all three helpers.
        /// </summary>
        protected virtual void FillPlugins()
        {
            ApplicationManager.Plugins.Select(p => p.Value).ToList().ForEach(p =>
            {
                if (p.Tabs.Any(x => x.PluginProvider == Key))
                {
                    PluginHelper[typeof(PluginProviderHelperTab)].HelperInitiase(p);
                }

                if (p.Extensions.Any(x => x.PluginProvider == Key))
                {
                    PluginHelper[typeof(PluginProviderHelperExtension)].HelperInitiase(p);
                }

                if (p.MenuBars.Any(x => x.PluginProvider == Key))
                {
                    PluginHelper[typeof(PluginProviderHelperMenuBar)].HelperInitiase(p);
                }
            });
                
        }

        #endregion

        #region IAutoManager Members

        /// <summary>
        /// Manager is set before Execute, so the command can call back into this manager while it
        /// runs.
        /// </summary>
        public void Execute(AutoCommand command, ExecuteService<Agent> function)
        {
            command.Manager = this;
            command.Execute(function);
        }

        /// <summary>
        /// True only when the current form's EditForm map already holds this id.
        /// </summary>
        public bool IsCurrentlyRunning(Guid id)
        {
            return CurrentForm.EditForm.ContainsKey(id);
        }

        #endregion
    }
}
