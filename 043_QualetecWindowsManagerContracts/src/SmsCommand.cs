/*
 * Defines a command that opens an SMS form in add mode and creates its presenter through the SMS
 * manager, passing its command information typed as SmsCommandInfo.
 */
using System;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Commands;

namespace Qualetec.Windows.Manager.Contracts
{
    /// <summary>
    /// Opens a new text message on the SMS manager; it closes once sent.
    /// </summary>
    public class SmsCommand : ModeCommand
    {
        /// <summary>
        /// New per instance, so each SMS command has its own form key.
        /// </summary>
        private readonly Guid _formKey = Guid.NewGuid();

        public SmsCommand(FormModal formModal, SmsCommandInfo commandInfo)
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
            // Both casts throw InvalidCastException unless Manager implements ISmsManager and
            // CommandInfo is an SmsCommandInfo; the constructor only accepts an SmsCommandInfo.
            SetPresenter(((ISmsManager)Manager).CreateSmsPresenter(this, (SmsCommandInfo)CommandInfo));
        }
    }
}
