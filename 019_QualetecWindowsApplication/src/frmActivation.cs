/*
 * Lets the user pick a licence file, typed in or chosen with a file dialog, and exposes its path
 * through LicenseFile after the dialog closes with Activate (OK) or Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Qualetec.Windows.Application
{
    /// <summary>
    /// Asks for the licence file that activates the company server.
    /// </summary>
    public partial class frmActivation : Form
    {
        public frmActivation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The chosen licence file.
        /// </summary>
        public string LicenseFile
        {
            get { return txtLicenseFile.Text; }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "License files (*.lic)|*.lic|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtLicenseFile.Text = dialog.FileName;
                }
            }
        }

        private void txtLicenseFile_TextChanged(object sender, EventArgs e)
        {
            // Runs after each edit and after Browse sets the text, so Activate stays disabled
            // until the box names a file that exists.
            btnOk.Enabled = File.Exists(txtLicenseFile.Text);
        }
    }
}
