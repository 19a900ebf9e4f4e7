/*
 * Rejects a report template whose ReportDescription already belongs to another template with the
 * same ReportId, through explicitly implemented IValidation members.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validations
{
    public class ReportTemplateNameDuplicateValidation :IValidation
    {
        IReportTemplate obj;
        public ReportTemplateNameDuplicateValidation(IReportTemplate obj)
        {
            this.obj = obj;
        }

        Exception IValidation.Exception
        {
            get { return new Exception("Report template name already exists."); }
        }

        bool IValidation.IsValid
        {
            // Descriptions compare case-insensitively under invariant culture and only within one
            // ReportId, so a description may repeat under another report; the template's own Id is
            // excluded so re-saving it passes.
            get
            {
                { return !Repositories.ReportTemplate.Find().Any(r => r.ReportId == obj.ReportId && 
                                                                      r.ReportDescription.Equals(obj.ReportDescription,StringComparison.InvariantCultureIgnoreCase) && r.Id != obj.Id); }
            }
        }
    }
}
