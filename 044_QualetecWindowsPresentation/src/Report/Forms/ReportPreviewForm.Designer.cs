namespace Qualetec.Windows.Presentation.Report.Forms
{
    partial class ReportPreviewForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                _report.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.cboReportTemplate = new System.Windows.Forms.ComboBox();
            this.txtReport = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cboReportTemplate
            // 
            this.cboReportTemplate.DisplayMember = "ReportDescription";
            this.cboReportTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            this.cboReportTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReportTemplate.Name = "cboReportTemplate";
            this.cboReportTemplate.TabIndex = 0;
            this.cboReportTemplate.ValueMember = "Id";
            // 
            // txtReport
            // 
            this.txtReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReport.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9F);
            this.txtReport.Multiline = true;
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtReport.TabIndex = 1;
            this.txtReport.WordWrap = false;
            // 
            // ReportPreviewForm
            // 
            this.ClientSize = new System.Drawing.Size(700, 600);
            this.Controls.Add(this.txtReport);
            this.Controls.Add(this.cboReportTemplate);
            this.Name = "ReportPreviewForm";
            this.Text = "Report";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ComboBox cboReportTemplate;
        private System.Windows.Forms.TextBox txtReport;
    }
}
