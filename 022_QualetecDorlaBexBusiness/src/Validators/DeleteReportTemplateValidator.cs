/*
 * Lists the single check for deleting a report template: it must be neither a system template nor
 * the default report.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Validations;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Business.Validators
{
    public class DeleteReportTemplateValidator : ValidatorBase<IReportTemplate>
    {
        protected override IEnumerable<IValidation> GetValidations(IReportTemplate obj)
        {
            return new List<IValidation>
            {
                new ReportTemplateDeleteValidation(obj)
            };
        }
    }
}
