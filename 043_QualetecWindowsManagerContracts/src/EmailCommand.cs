/*
 * Defines a command that opens an e-mail form in add mode through the e-mail manager, under a form
 * key unique to each command instance.
 */
using System;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.Commands;

namespace Qualetec.Windows.Manager.Contracts
{
    /// <summary>
    /// Opens a new e-mail on the e-mail manager; it closes once sent.
    /// </summary>
    public class EmailCommand : ModeCommand
    {
        /// <summary>
        /// Created once per instance, so each e-mail command gets its own form key rather than one
        /// shared by all.
        /// </summary>
        private readonly Guid _formKey = Guid.NewGuid();

        public EmailCommand(FormModal formModal, ICommandInfo commandInfo)
            : base(formModal, commandInfo)
        {
            SavingType = SavingType.SaveAndClose;
        }

        protected override Guid FormKey
        {
            get { return _formKey; }
        }

        protected override FormBuilder CreateFormBuilder()
        {
            return BuildForm(FormMode.Add);
        }

        public override void CreatePresenter()
        {
            // Requires the command's Manager to implement IEmailManager; otherwise the cast throws
            // InvalidCastException.
            SetPresenter(((IEmailManager)Manager).CreateEmailPresenter(this, CommandInfo));
        }
    }
}
