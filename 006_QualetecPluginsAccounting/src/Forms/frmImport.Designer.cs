using Qualetec.Plugins.Accounting.Controls;

namespace Qualetec.Plugins.Accounting.Forms
{
    partial class frmImport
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
            if (disposing)
            {
                RemoveEventHandlers();

                if (components != null)
                {
                    components.Dispose();
                }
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
            this.cboExportOption = new ImportOptionCombo();
            this.SuspendLayout();
            // 
            // cboExportOption
            // 
            this.cboExportOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cboExportOption.AutoComplete = false;
            this.cboExportOption.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.cboExportOption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cboExportOption.Caption = "Import Options";
            this.cboExportOption.DataSource = null;
            this.cboExportOption.DisplayCaption = true;
            this.cboExportOption.DisplayMember = null;
            this.cboExportOption.DisplayToolTip = false;
            this.cboExportOption.EnabledSort = false;
            this.cboExportOption.Location = new System.Drawing.Point(10, 5);
            this.cboExportOption.Name = "cboExportOption";
            this.cboExportOption.NoInListMessage = "The record is not in the list.";
            this.cboExportOption.RequiredField = true;
            this.cboExportOption.ShouldbeInList = true;
            this.cboExportOption.Size = new System.Drawing.Size(271, 39);
            this.cboExportOption.TabIndex = 2;
            this.cboExportOption.ToolTipText = null;
            this.cboExportOption.ToolTipTitle = "";
            this.cboExportOption.ValidationMessage = "Import option is required";
            this.cboExportOption.ValueMember = null;
            // 
            // frmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 97);
            this.Controls.Add(this.cboExportOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImport";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Import";
            this.Title = "Import";
            this.Controls.SetChildIndex(this.cboExportOption, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private ImportOptionCombo cboExportOption;
    }
}
