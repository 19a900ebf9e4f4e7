/*
 * Command that adds an insurance company to DorlaBexSystem.InsuranceCompanies with no validation.
 * It enforces unique Id and unique name, and reports either clash with ArgumentException. On
 * success, Execute returns true.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddInsuranceCompanyCommand : ICommand
    {

        private IInsuranceCompany obj;

        public AddInsuranceCompanyCommand(IInsuranceCompany obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            // The Id check comes first, so a record that clashes on both Id and name gets the
            // "duplicated" message.
            if ((system as DorlaBexSystem).InsuranceCompanies.FirstOrDefault(c => c.Id.Equals(obj.Id)) != null)
            {
                throw new ArgumentException("Not allowed duplicated Insurance company");
            }
            // The name check ignores case: "Acme Insurance" is rejected when "ACME INSURANCE"
            // exists.
            if (s.InsuranceCompanies.FirstOrDefault(c => c.CompanyName.Equals(obj.CompanyName, StringComparison.InvariantCultureIgnoreCase)) != null)
            {
               throw new ArgumentException("Company name already existed.");
            }
            
            s.InsuranceCompanies.Add(obj);
            return true;
        }

        #endregion
    }
}
