/*
 * Applies an edited report template to the stored one. A description only has to be unique within
 * a single report.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.Validation;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{


    [System.Serializable]
    public class UpdateReportTemplateCommand : ICommand
    {
        private IReportTemplate obj;
        public UpdateReportTemplateCommand(IReportTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;
            // A clash needs an exactly equal description, the same ReportId and a different Id.
            // Two templates described "Monthly" under reports 1 and 2 both pass, but two under
            // report 1 are rejected. This runs before the not-found check.
            if ((system as DorlaBexSystem).ReportTemplates.Any(r => r.ReportDescription.Equals(obj.ReportDescription) && r.ReportId == obj.ReportId && !r.Id.Equals(obj.Id)))
                throw new DuplicateRecordException("Report template");

            IReportTemplate item = theSystem.ReportTemplates.FirstOrDefault(r => r.Id.Equals(obj.Id));
            if (item == null)
                throw new RecordNotFoundException("Report template");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
