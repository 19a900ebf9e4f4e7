/*
 * Deletes one insurance company from the prevalent DorlaBexSystem as a Bamboo.Prevalence command.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// Serializable so the prevalence engine can write the command to its log and replay it later;
    /// the only state it carries is obj.
    /// </summary>
    [Serializable]
    public class DeleteInsuranceCompanyCommand : ICommand
    {
        private IInsuranceCompany obj;

        public DeleteInsuranceCompanyCommand(IInsuranceCompany obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A null from the lookup means no such Id, and the command stops before anything
            // changes.
            IInsuranceCompany oldObject = theSystem.InsuranceCompanies[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Insurance company");

            return theSystem.InsuranceCompanies.Remove(oldObject);
        }

        #endregion
    }
}
