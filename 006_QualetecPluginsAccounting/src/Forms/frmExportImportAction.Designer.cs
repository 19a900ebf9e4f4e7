using Qualetec.Windows.Controls.Button;

namespace Qualetec.Plugins.Accounting.Forms
{
    partial class frmExportImportAction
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
                if (components != null)
                {
                    components.Dispose();
                }
                
                RemoveEventHandlers();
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
            this.actionProgress = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new Qualetec.Windows.Controls.Button.QualetecButton();
            this.lblCounter = new System.Windows.Forms.Label();
            this.actionGrid1 = new Qualetec.Plugins.Accounting.Controls.ActionGrid();
            this.SuspendLayout();
            // 
            // actionProgress
            // 
            this.actionProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.actionProgress.Location = new System.Drawing.Point(12, 262);
            this.actionProgress.Name = "actionProgress";
            this.actionProgress.Size = new System.Drawing.Size(384, 23);
            this.actionProgress.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ButtonType = Qualetec.Windows.Controls.Button.ButtonType.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(402, 262);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblCounter
            // 
            this.lblCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCounter.AutoSize = true;
            this.lblCounter.Location = new System.Drawing.Point(12, 246);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(0, 13);
            this.lblCounter.TabIndex = 4;
            this.lblCounter.Tag = "{0}/{1}";
            // 
            // actionGrid1
            // 
            this.actionGrid1.AllowAdd = false;
            this.actionGrid1.AllowDelete = false;
            this.actionGrid1.AllowEdit = false;
            this.actionGrid1.AllowView = false;
            this.actionGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.actionGrid1.DisplayAddButton = false;
            this.actionGrid1.DisplayButtons = false;
            this.actionGrid1.DisplayCloseButton = false;
            this.actionGrid1.DisplayDeleteButton = false;
            this.actionGrid1.DisplayEditButton = false;
            this.actionGrid1.DisplayFooter = false;
            this.actionGrid1.DisplayViewButton = false;
            this.actionGrid1.Location = new System.Drawing.Point(12, 12);
            this.actionGrid1.Name = "actionGrid1";
            this.actionGrid1.Size = new System.Drawing.Size(465, 230);
            this.actionGrid1.TabIndex = 0;
            // 
            // frmExportImportAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 297);
            this.ControlBox = false;
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.actionProgress);
            this.Controls.Add(this.actionGrid1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportImportAction";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Exporting - Please wait...";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Controls.ActionGrid actionGrid1;
        private System.Windows.Forms.ProgressBar actionProgress;
        private QualetecButton btnCancel;
        private System.Windows.Forms.Label lblCounter;

    }
}
