using Qualetec.Plugins.Accounting.Controls;

namespace Qualetec.Plugins.Accounting.Forms
{
    partial class frmExport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.cboExportOption = new ExportOptionCombo();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            this.pnlContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlContainer.Location = new System.Drawing.Point(13, 48);
            this.pnlContainer.Name = "pnlContainer";
            this.pnlContainer.Size = new System.Drawing.Size(756, 385);
            this.pnlContainer.TabIndex = 2;
            // 
            // cboExportOption
            // 
            this.cboExportOption.AutoComplete = false;
            this.cboExportOption.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.cboExportOption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cboExportOption.Caption = "Export Options";
            this.cboExportOption.DataSource = null;
            this.cboExportOption.DisplayCaption = true;
            this.cboExportOption.DisplayMember = null;
            this.cboExportOption.DisplayToolTip = false;
            this.cboExportOption.EnabledSort = false;
            this.cboExportOption.Location = new System.Drawing.Point(13, 5);
            this.cboExportOption.Name = "cboExportOption";
            this.cboExportOption.NoInListMessage = "The record is not in the list.";
            this.cboExportOption.RequiredField = false;
            this.cboExportOption.ShouldbeInList = true;
            this.cboExportOption.Size = new System.Drawing.Size(268, 40);
            this.cboExportOption.TabIndex = 1;
            this.cboExportOption.ToolTipText = null;
            this.cboExportOption.ToolTipTitle = "";
            this.cboExportOption.ValidationMessage = null;
            this.cboExportOption.ValueMember = null;
            // 
            // frmExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(782, 475);
            this.Controls.Add(this.pnlContainer);
            this.Controls.Add(this.cboExportOption);
            this.Name = "frmExport";
            this.ShowIcon = false;
            this.Text = "Export";
            this.Title = "Export";
            this.Controls.SetChildIndex(this.cboExportOption, 0);
            this.Controls.SetChildIndex(this.pnlContainer, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private ExportOptionCombo cboExportOption;
        private System.Windows.Forms.Panel pnlContainer;

    }
}
