/*
 * Binds the insurance company screens to AutoManager with an InsuranceCompanyFormHolder and an
 * InsuranceFormBuilder. Search opens ManageInsuranceCompanyPresenter, and add and edit open their
 * own presenters. Each one-argument add or edit factory forwards to its two-argument form with a
 * null info. Every presenter here gets the whole command rather than a view from the built form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Insurance;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter.Insurance;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Insurance
{
    public class InsuranceCompanyManager : AutoManager, IInsuranceCompanyManager
    {
        public InsuranceCompanyManager()
            : base(new InsuranceCompanyFormHolder())
        {

        }


        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            return new InsuranceFormBuilder(formInfo);
        }

        public override Presenter.IPresenter CreateSearchPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The info goes through uncast here, unlike the add and edit paths below, which cast
            // it to InsuranceCompanyCommandInfo.
            return new ManageInsuranceCompanyPresenter(command, commandInfo);
        }
        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command)
        {
            // The null reaches AddInsuranceCompanyPresenter as a null InsuranceCompanyCommandInfo.
            return CreateAddPresenter(command, null);
        }
        public override Presenter.IPresenter CreateAddPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            return new AddInsuranceCompanyPresenter(command, commandInfo as InsuranceCompanyCommandInfo) ;
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command)
        {
            return CreateEditPresenter(command, null);
        }
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // An info of another type is cast to null rather than rejected.
            return new EditInsuranceCompanyPresenter(command,  commandInfo as InsuranceCompanyCommandInfo);
        }
    }
}
