/*
 * Deletes one report from the prevalent DorlaBexSystem, and throws RecordNotFoundException when no
 * report has the given Id.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteReportCommand : ICommand
    {
        private IReport obj;
        public DeleteReportCommand(IReport obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // The report is found by a FirstOrDefault scan comparing Id with Equals, so the first
            // match in collection order is the one removed.
            var oldObject = theSystem.Reports.FirstOrDefault(r => r.Id.Equals(obj.Id));
            if (oldObject == null)
                throw new RecordNotFoundException("Report");

            return theSystem.Reports.Remove(oldObject);
        }
        #endregion
    }
}
