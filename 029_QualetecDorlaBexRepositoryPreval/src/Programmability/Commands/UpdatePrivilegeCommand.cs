/*
 * Applies an edited privilege to the stored one, after checking that no other privilege already
 * has the same name.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{


    [System.Serializable]
    public class UpdatePrivilegeCommand : ICommand
    {
        private IPrivilege obj;
        public UpdatePrivilegeCommand(IPrivilege obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;
            // Names compare with ordinal ignore-case rules, and the privilege's own Id is
            // excluded. The duplicate check comes before the not-found check, so a missing Id with
            // a clashing name raises DuplicateRecordException.
            if ((system as DorlaBexSystem).Privileges.FirstOrDefault(p => p.Name.Equals(obj.Name, StringComparison.OrdinalIgnoreCase) && p.Id != obj.Id) != null)
                throw new DuplicateRecordException("Privilege");


            // The stored instance is changed in place, so the collection keeps holding the same
            // object.
            IPrivilege role_old = theSystem.Privileges[obj.Id];
            if (role_old == null)
                throw new RecordNotFoundException("Privilege");

            Helper.Convert(obj, role_old);
            return true;
        }
    }
}
