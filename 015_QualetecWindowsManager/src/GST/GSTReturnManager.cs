/*
 * Binds the GST return screen to AutoManager with a GSTReturnFormHolder and a
 * GstReturnFormBuilder. Search commands open SearchGSTReturnPresenter over the built form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presentation.Import;
using Qualetec.Windows.Presenter.Import;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.GST;
using Qualetec.Windows.Presenter.GST;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.GST;

namespace Qualetec.Windows.Manager.GST
{
    public class GSTReturnManager : AutoManager, IGSTReturnManager
    {
        public GSTReturnManager() 
            : base(new GSTReturnFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new GstReturnFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The built form is cast to IManageGSTReturnView and the info to GSTCommandInfo, and
            // either cast yields null rather than throwing on a mismatch. command.FormBuilder must
            // be non-null.
            return new SearchGSTReturnPresenter(command.FormBuilder.Form as IManageGSTReturnView, commandInfo as GSTCommandInfo);
        }
    }
}
