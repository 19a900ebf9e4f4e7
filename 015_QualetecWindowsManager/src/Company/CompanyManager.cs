/*
 * Wires the company screen into AutoManager. The constructor supplies a CompanyFormHolder, form
 * building yields a CompanyFormBuilder with a fixed title, and edit commands get an
 * EditCompanyPresenter bound to the built form.
 */
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Presentation.Company;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter.Company;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View.Company;
using Qualetec.Windows.Common.CommandInfos;

namespace Qualetec.Windows.Manager.Company
{
    public class CompanyManager : AutoManager, ICompanyManager
    {
        public CompanyManager()
            : base(new CompanyFormHolder())
        {

        }
        protected override Builder.FormBuilder CreateFormBuilder(IFormInformation formInfo, Commands.Command command = null)
        {
            // The title is written onto the caller's formInfo before the builder is constructed,
            // so the builder sees it.
            formInfo.FormTitle = "Company Information";
            return new CompanyFormBuilder(formInfo);
        }
 
        public override Presenter.IPresenter CreateEditPresenter(Commands.Command command, CommandInfos.ICommandInfo commandInfo)
        {
            // The as casts give null rather than throwing when the form is not an ICompanyView or
            // the info is not a CompanyCommandInfo.
            return new EditCompanyPresenter (command.FormBuilder.Form as ICompanyView, commandInfo as CompanyCommandInfo);
        }
    }
}
