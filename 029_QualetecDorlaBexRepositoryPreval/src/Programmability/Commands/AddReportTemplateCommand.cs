/*
 * Prevalence command that adds an IReportTemplate to ReportTemplates unless one with the same
 * description for the same report already exists, which throws DuplicateRecordException.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddReportTemplateCommand : ICommand
    {
        private IReportTemplate obj;

        public AddReportTemplateCommand(IReportTemplate obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Both parts must match: the same ReportDescription under another ReportId is
            // accepted, and the description is compared with plain Equals, with no
            // case-insensitive option.
            if (theSystem.ReportTemplates.Any(r => r.ReportDescription.Equals(obj.ReportDescription) && r.ReportId == obj.ReportId))
                throw new DuplicateRecordException("Report template");

            theSystem.ReportTemplates.Add(obj);
            return true;
        }

        #endregion
    }
}
