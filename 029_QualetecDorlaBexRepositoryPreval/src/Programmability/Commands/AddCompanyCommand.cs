/*
 * Command that validates a company when it is built and, on Execute, adds it to
 * DorlaBexSystem.Companies unless a company with the same name exists.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddCompanyCommand : ICommand
    {
        private ICompany obj;

        public AddCompanyCommand(ICompany obj)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            // The name check ignores case, so "Acme" is not added when "ACME" exists, and no
            // exception is raised.
            if (s.Companies.FirstOrDefault(c => c.CompanyName.Equals(obj.CompanyName, StringComparison.InvariantCultureIgnoreCase)) == null)
            {
                s.Companies.Add(obj);
            }

            // This returns the passed company even when the name check kept it out, not the
            // instance already stored.
            return obj;
        }

        #endregion
    }
}
