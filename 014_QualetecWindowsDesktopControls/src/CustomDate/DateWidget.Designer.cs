namespace Qualetec.Windows.Desktop.Controls.CustomDate
{
    partial class DateWidget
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tblLayout = new Qualetec.Windows.Controls.Panel.QualetecTableLayoutPanel();
            this.dtpTo = new Qualetec.Windows.Controls.Date.CustomDateTimePicker();
            this.cboDateType = new Qualetec.Windows.Desktop.Controls.CustomDate.DateTypeCombo();
            this.cboDateRange = new Qualetec.Windows.Desktop.Controls.CustomDate.DatePeriodCombo();
            this.dtpFrom = new Qualetec.Windows.Controls.Date.CustomDateTimePicker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tblLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblLayout
            // 
            this.tblLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblLayout.ColumnCount = 4;
            this.tblLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tblLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 142F));
            this.tblLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLayout.Controls.Add(this.dtpTo, 3, 0);
            this.tblLayout.Controls.Add(this.cboDateType, 0, 0);
            this.tblLayout.Controls.Add(this.cboDateRange, 1, 0);
            this.tblLayout.Controls.Add(this.dtpFrom, 2, 0);
            this.tblLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayout.Location = new System.Drawing.Point(0, 0);
            this.tblLayout.Name = "tblLayout";
            this.tblLayout.RowCount = 1;
            this.tblLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tblLayout.Size = new System.Drawing.Size(625, 43);
            this.tblLayout.TabIndex = 0;
            // 
            // dtpTo
            // 
            this.dtpTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpTo.Caption = "To";
            this.dtpTo.CustomFormat = null;
            this.dtpTo.DisplayToolTip = false;
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(459, 4);
            this.dtpTo.Margin = new System.Windows.Forms.Padding(4);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(162, 35);
            this.dtpTo.TabIndex = 3;
            this.dtpTo.ToolTipText = null;
            this.dtpTo.ToolTipTitle = "";
            // 
            // cboDateType
            // 
            this.cboDateType.AutoComplete = false;
            this.cboDateType.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.cboDateType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cboDateType.Caption = "Date type";
            this.cboDateType.DataSource = null;
            this.cboDateType.DisplayCaption = true;
            this.cboDateType.DisplayMember = null;
            this.cboDateType.DisplayToolTip = false;
            this.cboDateType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboDateType.EnabledSort = false;
            this.cboDateType.Location = new System.Drawing.Point(1, 3);
            this.cboDateType.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.cboDateType.Name = "cboDateType";
            this.cboDateType.NoInListMessage = "The record is not in the list.";
            this.cboDateType.RequiredField = false;
            this.cboDateType.ShouldbeInList = true;
            this.cboDateType.Size = new System.Drawing.Size(140, 44);
            this.cboDateType.TabIndex = 0;
            this.cboDateType.ToolTipText = null;
            this.cboDateType.ToolTipTitle = "";
            this.cboDateType.ValidationMessage = null;
            this.cboDateType.ValueMember = null;
            // 
            // cboDateRange
            // 
            this.cboDateRange.AutoComplete = false;
            this.cboDateRange.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.cboDateRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cboDateRange.Caption = "Period";
            this.cboDateRange.DataSource = null;
            this.cboDateRange.DisplayCaption = true;
            this.cboDateRange.DisplayMember = null;
            this.cboDateRange.DisplayToolTip = false;
            this.cboDateRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboDateRange.EnabledSort = false;
            this.cboDateRange.Location = new System.Drawing.Point(148, 3);
            this.cboDateRange.Margin = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.cboDateRange.Name = "cboDateRange";
            this.cboDateRange.NoInListMessage = "The record is not in the list.";
            this.cboDateRange.RequiredField = false;
            this.cboDateRange.ShouldbeInList = true;
            this.cboDateRange.Size = new System.Drawing.Size(135, 44);
            this.cboDateRange.TabIndex = 1;
            this.cboDateRange.ToolTipText = null;
            this.cboDateRange.ToolTipTitle = "";
            this.cboDateRange.ValidationMessage = null;
            this.cboDateRange.ValueMember = null;
            // 
            // dtpFrom
            // 
            this.dtpFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpFrom.Caption = "From";
            this.dtpFrom.CustomFormat = null;
            this.dtpFrom.DisplayToolTip = false;
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(290, 4);
            this.dtpFrom.Margin = new System.Windows.Forms.Padding(4);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(161, 35);
            this.dtpFrom.TabIndex = 2;
            this.dtpFrom.ToolTipText = null;
            this.dtpFrom.ToolTipTitle = "";
            // 
            // DateWidget
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblLayout);
            this.Name = "DateWidget";
            this.Size = new System.Drawing.Size(625, 43);
            this.tblLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Qualetec.Windows.Controls.Panel.QualetecTableLayoutPanel tblLayout;
        private DateTypeCombo cboDateType;
        private DatePeriodCombo cboDateRange;
        private Qualetec.Windows.Controls.Date.CustomDateTimePicker dtpTo;
        private Qualetec.Windows.Controls.Date.CustomDateTimePicker dtpFrom;
        internal System.Windows.Forms.ToolTip toolTip1;
    }
}
