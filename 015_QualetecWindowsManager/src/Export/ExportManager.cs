/*
 * Binds the export screen to AutoManager with an ExportFormHolder and an ExportFormBuilder. Search
 * commands get an ExportPresenter over the built form.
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
using Qualetec.Windows.Presentation.Export;
using Qualetec.Windows.Presenter.Export;
using Qualetec.Windows.View.Export;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Export
{
    public class ExportManager : AutoManager, IExportManager
    {
        public ExportManager() 
            : base(new ExportFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new ExportFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The form must implement IExportView and the info must be an ExportCommandInfo,
            // otherwise the presenter receives null for that argument. A null command throws on
            // reading FormBuilder before that.
            return new ExportPresenter(command.FormBuilder.Form as IExportView, commandInfo as ExportCommandInfo);
        }
    }
}
