/*
 * Registers the marketing sync screen with the window framework. The constructor gives the
 * AutoManager base a SyncFormHolder, which fixes the form's Guid and the name "Marketing". The two
 * overrides then supply a SyncFormBuilder for the form information and a SyncPresenter bound to
 * the command.
 */
using System;
using Qualetec.Plugins.Marketing.Forms;
using Qualetec.Plugins.Marketing.Presenters;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Presenter;

namespace Qualetec.Plugins.Marketing.Managers
{
    /// <summary>
    /// Opens the marketing sync screen (a search command).
    /// </summary>
    public class SyncManager : AutoManager, ISyncManager
    {
        public SyncManager()
            : base(new SyncFormHolder())
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new SyncFormBuilder(formInfo);
        }

        /// <summary>
        /// SyncPresenter reads its view from command.FormBuilder.Form, so the form must already be
        /// built when this is called.
        /// </summary>
        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new SyncPresenter(command);
        }
    }

    internal class SyncFormHolder : FormHolder
    {
        public SyncFormHolder()
            : base(Guid.Parse("3B1C7D52-8E0A-4F6B-9C21-5D7E4A90B613"))
        {
            FormName = "Marketing";
        }
    }
}
