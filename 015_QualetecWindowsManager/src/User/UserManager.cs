/*
 * Connects the User form to AutoManager and discovers plugins by reflection before the base loads
 * its own extensions. Presenters are built from command.FormBuilder.Form, with the info cast to
 * UserCommandInfo. Search takes an IFindUserView.
 */
using System;
using System.Linq;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.User;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.User;
using Qualetec.Windows.View.User;
using Qualetec.Windows.Plugins;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.User
{
    public class UserManager : AutoManager, IUserManager
    {
        public UserManager()
            : base(new UserFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new UserFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            return new AddUserPresenter(command.FormBuilder.Form as IUserView,
                commandInfo as UserCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditUserPresenter(command.FormBuilder.Form as IUserView,
                commandInfo as UserCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new FindUserPresenter(command.FormBuilder.Form as IFindUserView,
                commandInfo as UserCommandInfo);
        }

        /// <summary>
        /// Scans every type in the assembly that defines this manager's runtime type. Each Plugin
        /// subtype is created through its parameterless constructor, initialized, and registered
        /// under its Name in ApplicationManager.Plugins.
        /// </summary>
        protected override void LoadExtensions()
        {
            // The LINQ query is deferred, so GetTypes runs when the foreach starts enumerating.
            var extensions = from t in GetType().Assembly.GetTypes()
                             where typeof(Plugin).IsAssignableFrom(t)
                             select t;

            foreach (var t in extensions)
            {
                Plugin plugin = (Plugin)Activator.CreateInstance(t);
                // Initialization runs before registration, so a plugin's tabs are filled in by the
                // time it is added.
                plugin.PluginInitialize();
                ApplicationManager.Plugins.Add(plugin.Name, plugin);
            }

            // The base call comes last, after every discovered plugin has been registered.
            base.LoadExtensions();
        }
    }
}
