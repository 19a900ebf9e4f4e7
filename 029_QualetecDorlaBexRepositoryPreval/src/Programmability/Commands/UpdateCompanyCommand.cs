/*
 * Updates the company stored under the supplied object's Id after validating the object at
 * construction. Execute hands the incoming and stored records to Helper.Convert and returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateCompanyCommand : ICommand
    {
        private readonly ICompany obj;

        public UpdateCompanyCommand(ICompany obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.Companies[obj.Id];

            // A missing company raises ArgumentException here, not RecordNotFoundException as in
            // several sibling commands.
            if (objForModify == null)
                throw new ArgumentException("company not found");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
