using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;

namespace Qualetec.Windows.Controls.Grid
{
    partial class PaginationControl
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrev = new QualetecButton();
            this.btnNext = new QualetecButton();
            this.btnFirst = new QualetecButton();
            this.btnLast = new QualetecButton();
            this.lblPageCount = new Label();
            this.SuspendLayout();
            // 
            // btnPrev
            // 
            this.btnPrev.ButtonType = ButtonType.Add;
            this.btnPrev.FlatStyle = FlatStyle.Flat;
            this.btnPrev.Location = new System.Drawing.Point(30, 3);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(29, 23);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "<<";
            this.btnPrev.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.ButtonType = ButtonType.Add;
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.Location = new System.Drawing.Point(116, 3);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(29, 23);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = ">>";
            this.btnNext.UseVisualStyleBackColor = true;
            // 
            // btnFirst
            // 
            this.btnFirst.ButtonType = ButtonType.Add;
            this.btnFirst.FlatStyle = FlatStyle.Flat;
            this.btnFirst.Location = new System.Drawing.Point(0, 3);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(29, 23);
            this.btnFirst.TabIndex = 5;
            this.btnFirst.Text = "|<";
            this.btnFirst.UseVisualStyleBackColor = true;
            // 
            // btnLast
            // 
            this.btnLast.ButtonType = ButtonType.Add;
            this.btnLast.FlatStyle = FlatStyle.Flat;
            this.btnLast.Location = new System.Drawing.Point(146, 3);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(29, 23);
            this.btnLast.TabIndex = 6;
            this.btnLast.Text = ">|";
            this.btnLast.UseVisualStyleBackColor = true;
            // 
            // lblPageCount
            // 
            this.lblPageCount.Location = new System.Drawing.Point(63, 8);
            this.lblPageCount.Name = "lblPageCount";
            this.lblPageCount.Size = new System.Drawing.Size(48, 13);
            this.lblPageCount.TabIndex = 7;
            this.lblPageCount.Text = "0/0";
            this.lblPageCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PaginationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPageCount);
            this.Controls.Add(this.btnLast);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Name = "PaginationControl";
            this.Size = new System.Drawing.Size(176, 28);
            this.ResumeLayout(false);

        }

        #endregion

        private QualetecButton btnPrev;
        private QualetecButton btnNext;
        private QualetecButton btnFirst;
        private QualetecButton btnLast;
        private Label lblPageCount;
    }
}
