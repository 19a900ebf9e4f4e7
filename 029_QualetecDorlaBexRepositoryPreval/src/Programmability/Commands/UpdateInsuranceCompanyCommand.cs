/*
 * Updates an insurance company by Id while keeping company names unique regardless of case. Unlike
 * the template commands, the duplicate-name check runs before the existence check, and the
 * constructor does no validation.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateInsuranceCompanyCommand : ICommand
    {
        private readonly IInsuranceCompany obj;

        public UpdateInsuranceCompanyCommand(IInsuranceCompany obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            // Names are compared with the invariant culture ignoring case, excluding the record's
            // own Id. A clash throws ArgumentException even when the Id itself does not exist.
            if (theSystem.InsuranceCompanies.FirstOrDefault(i => i.CompanyName.Equals(obj.CompanyName, StringComparison.InvariantCultureIgnoreCase) && i.Id != obj.Id) != null)
                throw new ArgumentException("Not allowed duplicated insurance company");

            var objForModify = theSystem.InsuranceCompanies[obj.Id];

            if (objForModify == null)
                throw new RecordNotFoundException("Insurance company");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
