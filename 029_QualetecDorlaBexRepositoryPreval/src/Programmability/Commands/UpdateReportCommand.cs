/*
 * Applies an edited report to the stored report with the same Id, keeping report names unique
 * across all reports.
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
    public class UpdateReportCommand : ICommand
    {
        private IReport obj;
        public UpdateReportCommand(IReport obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;
            // Names compare ignoring case under the invariant culture, so "Sales" and "SALES"
            // clash. This check runs before the lookup, so a duplicate name is reported even for a
            // missing Id.
            if ((system as DorlaBexSystem).Reports.Any(r => r.ReportName.Equals(obj.ReportName, StringComparison.InvariantCultureIgnoreCase) && !r.Id.Equals(obj.Id)))
                throw new DuplicateRecordException("Report name");

            // Found by scanning for an equal Id rather than through an indexer.
            IReport item = theSystem.Reports.FirstOrDefault(r => r.Id.Equals(obj.Id));
            if (item == null)
                throw new RecordNotFoundException("Report");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
