/*
 * Export option picker: a form with a combo listing what can be exported, and a panel exposed as
 * Container for content that callers place in it. PrepareView renames the commit button, attaches
 * the combo handler and fills the combo. FinalizeView detaches the handler again. Every selection
 * change is re-raised as ExportOptionChanged so code holding the form as IExportView can react.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Forms;

namespace Qualetec.Plugins.Accounting.Forms
{
    public partial class frmExport : QualetecFormMode, IExportView
    {
        public frmExport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the inherited Container member with new, so code typed as frmExport gets the
        /// content panel; code typed as a base class still sees the inherited member.
        /// </summary>
        public new Panel Container
        {
            get { return pnlContainer; }
        }

        /// <summary>
        /// Reads 0 when nothing is selected (SelectedValue null); otherwise the selected value is
        /// unboxed as int. Setting it selects the item with that value.
        /// </summary>
        public int SelectedExportOption
        {
            get { return (int)(cboExportOption.SelectedValue ?? 0); }
            set { cboExportOption.SelectedValue = value; }
        }

        public override void PrepareView()
        {
            CommitButton.Text = "Export";

            // The handler is attached before Setup, so a selection change raised while the combo
            // is being filled is forwarded too.
            AddEventHandlers();
            cboExportOption.Setup();

            base.PrepareView();
        }

        public override void FinalizeView()
        {
            // Pairs with PrepareView; running PrepareView twice without this would attach the
            // handler twice and forward each change twice.
            RemoveEventHandlers();
            base.FinalizeView();
        }

        private void AddEventHandlers()
        {
            cboExportOption.SelectedIndexChanged += cboExportOption_SelectedIndexChanged;
        }

        private void RemoveEventHandlers()
        {
            cboExportOption.SelectedIndexChanged -= cboExportOption_SelectedIndexChanged;
        }

        private void cboExportOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-raises the combo's event with the combo as sender; with no subscribers nothing
            // happens.
            if (ExportOptionChanged != null)
            {
                ExportOptionChanged.Invoke(sender, e);
            }
        }

        /// <summary>
        /// After an export the form stays open; RefreshRequired asks for the next one.
        /// </summary>
        public override void Save()
        {
            base.Save();
            if (RefreshRequired != null) RefreshRequired(this, EventArgs.Empty);
        }

        #region IExportView Members

        public event EventHandler ExportOptionChanged;

        public event EventHandler RefreshRequired;

        #endregion
    }
}
