/*
 * Binds the contact screens to AutoManager with a ContactFormHolder, a ContactFormBuilder, and add
 * and edit presenters built over the form's IContactView. Each one-argument presenter factory
 * forwards to its two-argument overload with a null command info.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Contact;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter.Contact;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Contact;

namespace Qualetec.Windows.Manager.Contact
{
    public class ContactManager : AutoManager, IContactManager
    {
        public ContactManager()
            : base(new ContactFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new ContactFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command)
        {
            // Passing null means AddContactPresenter receives a null ContactCommandInfo, since
            // null cast with as is null.
            return CreateAddPresenter(command, null);
        }
        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The command and its FormBuilder must be non-null here, or reading Form throws. A
            // form that is not an IContactView reaches the presenter as null.
            return new AddContactPresenter(command.FormBuilder.Form as IContactView, commandInfo as ContactCommandInfo );
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditContactPresenter(command.FormBuilder.Form as IContactView, commandInfo as ContactCommandInfo);
        }
    }
}
