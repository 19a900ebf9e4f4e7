/*
 * Presents the email-template editor and opens a field library window on request. Handlers are
 * attached in PreparePresenter, and the library window is kept between requests and disposed
 * together with the presenter.
 */
#region Using Directives

using Qualetec.Windows.Commands;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Presentation.Template.Forms;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.View.Email;
using System;

#endregion

namespace Qualetec.Windows.Presenter.Email
{
    public class ManageEmailTemplatePresenter : ModePresenter<IEmailTemplateView>
    {
        #region Fields

        private ICommandInfo commandInfo;
        private FieldLibraryForm _frmField;

        #endregion

        #region Constructors

        public ManageEmailTemplatePresenter(Command command, ICommandInfo commandInfo)
            : base(command.FormBuilder.Form as IEmailTemplateView)
        {
            this.commandInfo = commandInfo;
        }

        #endregion

        #region Overrides

        public override void PreparePresenter()
        {
            AddEventHandlers();
            base.PreparePresenter();
        }

        #endregion

        #region Private Methods

        private void AddEventHandlers()
        {
            View.ListField += View_ListField;
        }

        private void RemoveEventHandlers()
        {
            View.ListField -= View_ListField;
        }

        /// <summary>
        /// Reuses the existing library window and recreates it only when none exists or the
        /// previous one was disposed, as happens once a modelessly shown form is closed.
        /// PrepareView runs on every request before the window is shown modelessly.
        /// </summary>
        private void View_ListField(object sender, EventArgs e)
        {
            if (_frmField == null || _frmField.IsDisposed)
            {
                _frmField = new FieldLibraryForm();
            }
            _frmField.PrepareView();
            _frmField.Show();
        }

        #endregion

        #region Disposed

        /// <summary>
        /// Unsubscribes the view event and disposes any library window still held, then clears the
        /// reference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveEventHandlers();
                if (_frmField != null)
                {
                    _frmField.Dispose();
                }
                _frmField = null;
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
