/*
 * Prevalence command that adds an IReport to Reports, rejecting it with DuplicateRecordException
 * when its ReportName is already used.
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
    public class AddReportCommand : ICommand
    {
        private IReport obj;

        public AddReportCommand(IReport obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Names are compared invariant-culture and case-insensitive, so "Sales" and "SALES"
            // count as the same report; the Id plays no part in the check.
            if (theSystem.Reports.Any(r => r.ReportName.Equals(obj.ReportName, StringComparison.InvariantCultureIgnoreCase)))
                throw new DuplicateRecordException("Report name");

            theSystem.Reports.Add(obj);
            return true;
        }

        #endregion
    }
}
