/*
 * Hosts a product import control in a dialog and shows import progress in a bar added to the
 * button strip. PrepareView sets the icon, relabels the buttons, calls Setup on the hosted control
 * and adds the bar before the base preparation runs. ImportStart, Importing and ImportComplete run
 * their changes through InvokeIfRequired, so import code may call them from another thread.
 * ImportStart must come before Importing, because it sets the bar range that progress values are
 * checked against.
 */
namespace Qualetec.Plugins.Supplier.Forms
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Qualetec.Windows;
    using Qualetec.Windows.Forms;
    using Qualetec.Plugins.Supplier.Contracts;
    using Qualetec.Plugins.Supplier.Events;
    using Qualetec.Plugins.Supplier.Properties;

    public class ProductImportForm : QualetecFormMode, IImportView
    {
        private ProgressBar _progressBar;
        private IContainer components;
        private Qualetec.Plugins.Supplier.Controls.ProductImportControl productImportControl1;

        public ProductImportForm()
        {
            InitializeComponent();
        }

        public IImportProductControl ImportControl
        {
            get { return productImportControl1; }
        }

        public override void PrepareView()
        {
            // GetHicon creates an unmanaged handle that Icon.FromHandle does not own, so the icon
            // is cloned before the wrapper is disposed and the handle is freed with DestroyIcon.
            global::System.IntPtr hIcon = Resources.import_icon.GetHicon();
            using (global::System.Drawing.Icon tempIcon = global::System.Drawing.Icon.FromHandle(hIcon))
            {
                Icon = (global::System.Drawing.Icon)tempIcon.Clone();
            }
            if (global::System.Environment.OSVersion.Platform == global::System.PlatformID.Win32NT)
                DestroyIcon(hIcon);
            CommitButton.Text = "&Import";
            CloseButton.Text = "&Cancel";

            productImportControl1.Setup();

            AddProgressBarControl();
            base.PrepareView();
        }

        public override void FinalizeView()
        {
            base.FinalizeView();
        }

        [global::System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(global::System.IntPtr hIcon);

        public override void NotifyClose(FormClosingEventArgs e)
        {
        }

        private void AddProgressBarControl()
        {
            _progressBar = new ProgressBar();
            // The width left after both buttons, less 20 pixels: a 389-wide strip with two 75-wide
            // buttons gives 239, then 219, at the commit button's height and Y.
            _progressBar.Size = this.ButtonContainer.Size - this.CommitButton.Size - this.CloseButton.Size;
            _progressBar.Size = new Size(_progressBar.Size.Width - 20, this.CommitButton.Height);
            _progressBar.Location = new Point(_progressBar.Location.X, this.CommitButton.Location.Y);
            _progressBar.Visible = true;
            // This 1 to 100 range only lasts until ImportStart replaces it.
            _progressBar.Minimum = 1;
            _progressBar.Maximum = 100;
            this.ButtonContainer.Controls.Add(_progressBar);
        }

        public void ImportStart(ImportProgressEventArgs e)
        {
            ApplicationManager.InvokeIfRequired(this, action =>
            { 
              Text = "Importing price books - Please wait...";
              productImportControl1.Enabled = false;
              AllowCommit = false;
              _progressBar.Step = 1;
              // Minimum drops to 0 before Value is set to 0, since a value below Minimum throws.
              _progressBar.Minimum = 0;
              _progressBar.Value = 0;
              _progressBar.Maximum = e.TotalItem;
            });
        }

        public void Importing(ImportProgressEventArgs e)
        {
            ApplicationManager.InvokeIfRequired(this, action =>
            {
                // Processed must lie between 0 and TotalItem, or the ProgressBar throws.
                _progressBar.Value = e.Processed;
            });
        }

        public void ImportComplete()
        {
            ApplicationManager.InvokeIfRequired(this, action =>
            {
                // Only the control and title are restored here, while AllowCommit stays false.
                productImportControl1.Enabled = true;
                Text = "Importing Products";
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.productImportControl1 = new Qualetec.Plugins.Supplier.Controls.ProductImportControl();
            this.SuspendLayout();
            // 
            // productImportControl1
            // 
            this.productImportControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.productImportControl1.ImportPath = "";
            this.productImportControl1.IsDirty = false;
            this.productImportControl1.Location = new System.Drawing.Point(10, 10);
            this.productImportControl1.Name = "productImportControl1";
            this.productImportControl1.Size = new System.Drawing.Size(369, 159);
            this.productImportControl1.TabIndex = 1;
            // 
            // ProductImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(389, 205);
            this.Controls.Add(this.productImportControl1);
            this.Name = "ProductImportForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Import Products";
            this.Title = "Import Products";
            this.Controls.SetChildIndex(this.productImportControl1, 0);
            this.ResumeLayout(false);
        }
    }
}
