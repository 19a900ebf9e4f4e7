/*
 * Connects the quote screens to the shared manager base. The constructor registers a
 * QuoteFormHolder, CreateFormBuilder always returns a QuoteFormBuilder, and the search, add and
 * edit overrides each create a quote presenter from the form on command.FormBuilder and the
 * command info. Forms are cast with as to IManageQuoteView for search and to IQuoteView for add
 * and edit, and the info is cast to QuoteCommandInfo, so a mismatched value arrives at the
 * presenter as null.
 */
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter.Quote;
using Qualetec.Windows.Presentation.Quote;
using CommonCommandInfos = Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Quote
{
    public class QuoteManager : AutoManager, Contracts.IQuoteManager
    {
        public QuoteManager() : base(new QuoteFormHolder())
        {
        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new Qualetec.Windows.Presentation.Quote.QuoteFormBuilder(formInfo);
        }

        #region [ Cutom Form Creation ]

        public override Presenter.IPresenter CreateSearchPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // Reads command.FormBuilder.Form directly, so the command's builder must already exist
            // when the search presenter is requested.
            return new ManageQuotePresenter(command.FormBuilder.Form as View.Quote.IManageQuoteView, commandInfo as CommonCommandInfos.QuoteCommandInfo);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command)
        {
            // Both one-argument overloads pass null as the command info, and the as cast keeps it
            // null for the presenter.
            return CreateAddPresenter(command, null);
        }

        public override Presenter.IPresenter CreateAddPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AddQuotePresenter(command.FormBuilder.Form as View.Quote.IQuoteView, commandInfo as CommonCommandInfos.QuoteCommandInfo);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override Presenter.IPresenter CreateEditPresenter(Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new EditQuotePresenter(command.FormBuilder.Form as View.Quote.IQuoteView, commandInfo as CommonCommandInfos.QuoteCommandInfo);
        }
        #endregion
    }
}
