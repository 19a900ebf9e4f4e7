/*
 * Binds the import screen to AutoManager with an ImportFormHolder and an ImportFormBuilder. Search
 * commands get an ImportPresenter over the built form.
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
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Import;

namespace Qualetec.Windows.Manager.Import
{
    public class ImportManager : AutoManager, IImportManager
    {
        public ImportManager() 
            : base(new ImportFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new ImportFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // Because the casts use as, a form that is not an IImportView or an info that is not
            // an ImportCommandInfo reaches the presenter as null.
            return new ImportPresenter(command.FormBuilder.Form as IImportView, commandInfo as ImportCommandInfo );
        }
    }
}
