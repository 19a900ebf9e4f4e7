/*
 * Binds the custom list screen to AutoManager with a CustomListFormHolder and a
 * CustomListFormBuilder. Only search commands get a dedicated presenter,
 * ManageCustomListPresenter.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presentation.CustomList;
using Qualetec.Windows.Presenter.CustomList;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;

namespace Qualetec.Windows.Manager.CustomList
{
    public class CustomListManager : AutoManager, ICustomListManager
    {
        public CustomListManager()
            : base(new CustomListFormHolder())
        {

        }

        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new CustomListFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The presenter gets the whole command and the uncast command info, rather than a view
            // taken from the built form as most managers here pass.
            return new ManageCustomListPresenter(command,  commandInfo);
        }
    }
}
