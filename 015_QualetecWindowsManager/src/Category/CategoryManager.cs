/*
 * Specializes AutoManager for categories: the base gets a new CategoryFormHolder, and the
 * overrides supply a CategoryFormBuilder plus add, edit and search presenters. Add and edit each
 * have a one-argument overload that forwards null command info to the two-argument one, so both
 * paths build the same presenter over the form from command.FormBuilder, which must already be
 * set.
 */
using System.Windows;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.Category;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Common.Manager;
using TraceLevel=System.Diagnostics.TraceLevel;
using TraceSwitch=System.Diagnostics.TraceSwitch;
using System.Diagnostics;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Presenter.Booking;
using Qualetec.Windows.Presenter.Category;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Booking;
using Qualetec.Windows.View.Category;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.View;

namespace Qualetec.Windows.Manager.Category
{
    public class CategoryManager : AutoManager, ICategoryManager
    {
        public CategoryManager()
            :base(new CategoryFormHolder())
        {
        }

        #region overrides

        /// <summary>
        /// The command argument is unused here; the builder depends only on formInfo.
        /// </summary>
        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new CategoryFormBuilder(formInfo);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            // The null info reaches AddCategoryPresenter as a null CategoryCommandInfo.
            return CreateAddPresenter(command , null);
        }

        public override IPresenter CreateAddPresenter(Command command, Qualetec.Windows.CommandInfos.ICommandInfo commandInfo)
        {
            // Any info that is not a CategoryCommandInfo also becomes null through the as cast,
            // just like the one-argument path.
            return new AddCategoryPresenter(command.FormBuilder.Form as ICategoryView , commandInfo as CategoryCommandInfo);
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            // Same forwarding pattern as add, passing null command info.
            return CreateEditPresenter(command , null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            return new EditCategoryPresenter(command.FormBuilder.Form as ICategoryView , commandInfo as CategoryCommandInfo);
        }

        public override IPresenter CreateSearchPresenter(Qualetec.Windows.Commands.Command command, Qualetec.Windows.CommandInfos.ICommandInfo commandInfo)
        {
            // Search ignores commandInfo and needs the form to implement IFindCategoryView rather
            // than ICategoryView; otherwise the presenter receives null.
            return new FindCategoryPresenter(command.FormBuilder.Form as IFindCategoryView);
        }

        #endregion overrides
    }
}
