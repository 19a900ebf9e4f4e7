/*
 * Shows a report on screen: the template can be switched in the combo, and RefreshReport renders
 * the LocalReport into the text box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Reporting.WinForms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Forms;
using Qualetec.Windows.View.Report;

namespace Qualetec.Windows.Presentation.Report.Forms
{
    public partial class ReportPreviewForm : QualetecForm, IPreviewReportView
    {
        /// <summary>
        /// Previews a report as plain text. The presenter fills Report and binds the template list,
        /// and RefreshReport renders the LocalReport to text and shows it, first when the form is
        /// shown. Picking another template raises ReportTemplateSelectionChanged only between
        /// PrepareView and FinalizeView, while the handler is attached. The form owns the
        /// LocalReport and disposes it with itself.
        /// </summary>
        private readonly LocalReport _report = new LocalReport();

        public ReportPreviewForm()
        {
            InitializeComponent();
        }

        public event EventHandler ReportTemplateSelectionChanged;

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public LocalReport Report
        {
            get { return _report; }
        }

        public Guid? SelectedReportTemplateId
        {
            // The value comes from the combo's ValueMember, the template's Id.
            get { return (Guid?)cboReportTemplate.SelectedValue; }
            // A null id is written as the default Guid rather than null.
            set { cboReportTemplate.SelectedValue = value.GetValueOrDefault(); }
        }

        public void BindReportTemplate(IList<ReportTemplate> reports)
        {
            // The combo shows each template's ReportDescription and uses its Id as value, as set
            // in InitializeComponent.
            cboReportTemplate.DataSource = reports;
        }

        public void RefreshReport()
        {
            var stream = new MemoryStream();
            Warning[] warnings;
            // Render asks the callback for an output stream; returning the one MemoryStream makes
            // the text rendering land there.
            _report.Render("Text", null, (name, extension, encoding, mimeType, willSeek) => stream, out warnings);
            // Decodes the rendered bytes as UTF-8 and replaces the text box content.
            txtReport.Text = Encoding.UTF8.GetString(stream.ToArray());
        }

        public override void PrepareView()
        {
            // Attached here and detached in FinalizeView, so combo changes outside that window
            // raise nothing.
            cboReportTemplate.SelectedIndexChanged += cboReportTemplate_SelectedIndexChanged;
            base.PrepareView();
        }

        public override void FinalizeView()
        {
            cboReportTemplate.SelectedIndexChanged -= cboReportTemplate_SelectedIndexChanged;
            base.FinalizeView();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Renders after the base Shown handling, so the report set up before showing appears
            // on first display.
            RefreshReport();
        }

        private void cboReportTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ReportTemplateSelectionChanged != null)
                ReportTemplateSelectionChanged(this, e);
        }
    }
}
