/*
 * Lists the merge fields templates can use (the company service's field library). Double-clicking
 * a field copies its key, ready to paste into a template.
 */
using System;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Forms;

namespace Qualetec.Windows.Presentation.Template.Forms
{
    public partial class FieldLibraryForm : QualetecForm
    {
        public FieldLibraryForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list is cleared first so that repeated calls don't duplicate rows. It is then filled
        /// with one row per library entry, with key, description and format in the three columns.
        /// </summary>
        public override void PrepareView()
        {
            lvFields.Items.Clear();
            var response = Agent.CompanyService.GetFieldLibrary(new GetFieldLibraryRequest());
            if (!response.Success)
            {
                // On failure the warning is shown and the method returns before base.PrepareView
                // runs, which leaves the list empty.
                ApplicationManager.MessageShowWarning(response.Message, "Unable to load field library");
                return;
            }
            foreach (var library in response.Libraries)
            {
                lvFields.Items.Add(new ListViewItem(new[] { library.Key, library.Description, library.Format }));
            }
            base.PrepareView();
        }

        private void lvFields_DoubleClick(object sender, EventArgs e)
        {
            if (lvFields.SelectedItems.Count > 0)
            {
                // An item's Text is its first column, the field key. Nothing is copied when no row
                // is selected.
                Clipboard.SetText(lvFields.SelectedItems[0].Text);
            }
        }
    }
}
