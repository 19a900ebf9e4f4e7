/*
 * Prevalence command that removes one report template from the prevalent system, matched by the Id
 * of the template it was built with. A missing match raises RecordNotFoundException; otherwise the
 * result of the collection's Remove is returned.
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
    public class DeleteReportTemplateCommand : ICommand
    {
        private IReportTemplate obj;
        public DeleteReportTemplateCommand(IReportTemplate obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            // Unlike the other delete commands, this does a linear scan with Id.Equals rather than
            // an indexer lookup, and the first match wins.
            var shipmentTemplate=theSystem.ReportTemplates.FirstOrDefault(r => r.Id.Equals(obj.Id));

            if (shipmentTemplate==null)
            {
                throw new RecordNotFoundException("Report template");
            }

            return theSystem.ReportTemplates.Remove(shipmentTemplate);
        }
    }
}
