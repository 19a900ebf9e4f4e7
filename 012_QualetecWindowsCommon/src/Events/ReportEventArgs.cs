/*
 * Carries the inputs for a report: id, template, data rows, translator type and an optional
 * default template id. All of these are fixed in the constructor except DefaultReportTemplateId,
 * which stays settable. Report, ReportName and SearchCriteria are not set by the constructor and
 * are filled in afterwards.
 */
using System;
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Windows.Common.Events
{
    public class ReportEventArgs
    {
        private int reportId;
        private ReportTemplate reportTemplate;
        private IEnumerable<Object> data;
        private TordeMex.TranslatorType translator;
        private Guid? defaultReportTemplateId;

        /// <summary>
        /// defaultReportTemplateId may be omitted, in which case it is null.
        /// </summary>
        public ReportEventArgs(int reportId, ReportTemplate reportTemplate, IEnumerable<Object> data, 
			                      TordeMex.TranslatorType translator, Guid? defaultReportTemplateId = null)
        {
            this.reportId = reportId;
            this.reportTemplate = reportTemplate;
            this.data = data;
            this.translator = translator;
            this.defaultReportTemplateId = defaultReportTemplateId;
        }

        /// <summary>
        /// Null until assigned; the constructor never creates a LocalReport.
        /// </summary>
        public LocalReport Report { get; set;}

        public int ReportId 
        { 
            get 
            {
                return reportId; 
            } 
        }
        public TordeMex.TranslatorType Translator
        {
            get
            {
                return translator;
            }
        }

        public ReportTemplate ReportTemplate
        { 
            get
            {
                return reportTemplate;
            }
        }

        public IEnumerable<Object> Data
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// The only constructor value that can still be replaced after construction.
        /// </summary>
        public Guid? DefaultReportTemplateId
        {
            get
            {
                return defaultReportTemplateId;
            }
            set
            {
                defaultReportTemplateId = value;
            }
        }

        public string ReportName
        {
            get; set;
        }

        public String SearchCriteria
        {
            get; set;
        }
    }
}
