/*
 * Import option picker built by ImportFormBuilder, the builder named in its AutoFormSettings
 * attribute. PrepareView renames the commit button to Import, attaches the combo handler and fills
 * the combo. FinalizeView and Dispose both detach the handler. Each selection change is re-raised
 * as ImportOptionChanged and then followed by Update(true) on the form.
 */
using System;
using Qualetec.Windows;
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Plugins.Accounting.Forms
{
    [AutoFormSettings(Title = "Import", FormBuilder = typeof(ImportFormBuilder))]
    public partial class frmImport : QualetecFormMode, IImportView
    {
        public frmImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns 0 when nothing is selected; otherwise unboxes the selected value as int. Setting
        /// it selects the item with that value.
        /// </summary>
        public int SelectedImportOption
        {
            get { return (int)(cboExportOption.SelectedValue ?? 0); }
            set { cboExportOption.SelectedValue = value; }
        }

        public override void PrepareView()
        {
            CommitButton.Text = "Import";

            // The handler is attached before Setup, so a selection change made while the combo is
            // being filled is forwarded too.
            AddEventHandlers();
            cboExportOption.Setup();

            base.PrepareView();
        }

        public override void FinalizeView()
        {
            // Pairs with PrepareView; Dispose calls RemoveEventHandlers as well, and removing a
            // handler that is not attached does nothing.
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

        /// <summary>
        /// Listeners hear the change before Update(true) runs on the form. With no subscribers,
        /// only Update(true) runs.
        /// </summary>
        private void cboExportOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ImportOptionChanged != null)
            {
                ImportOptionChanged.Invoke(sender, e);
            }

            this.Update(true);
        }

        #region IImportView Members

        public event EventHandler ImportOptionChanged;

        #endregion
    }
}
