/*
 * Presents a custom-list form: the view is the form built by the supplied command, the title is
 * set during data initialization, and the command and its info are held until disposal clears
 * them.
 */
#region Using Directives

using System.Collections.Generic;
using Qualetec.Validation;
using Qualetec.Windows.Args;
using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.View.CustomList;

#endregion

namespace Qualetec.Windows.Presenter.CustomList
{
    public class ManageCustomListPresenter : ModePresenter<ICustomListView>
    {
        #region Fields

        private Command command;
        private ICommandInfo commandInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// The view is the command's built form cast with as, so a form that is not an
        /// ICustomListView leaves the base presenter with a null view.
        /// </summary>
        public ManageCustomListPresenter(Command command, ICommandInfo commandInfo) 
            : base(command.FormBuilder.Form as ICustomListView)
        {
            this.command = command;
            this.commandInfo = commandInfo;
        }

        #endregion

        #region Overrides

        protected override void InitializeData()
        {
            this.View.Title = "Custom List";
            base.InitializeData();
        }

        #endregion

        #region Disposed

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                command = null;
                commandInfo = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
