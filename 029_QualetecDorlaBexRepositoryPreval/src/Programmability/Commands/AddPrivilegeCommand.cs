/*
 * Prevalence command that adds an IPrivilege to Privileges unless one with the same name already
 * exists, in which case it throws DuplicateRecordException.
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
    public class AddPrivilegeCommand : ICommand
    {
        private IPrivilege obj;

        public AddPrivilegeCommand(IPrivilege obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Duplicates are found by Name, not Id, with an ordinal case-insensitive comparison:
            // "Admin" and "ADMIN" clash, so two privileges with different Ids but equal names
            // cannot both be added.
            if (theSystem.Privileges.Any(p => p.Name.Equals(obj.Name, StringComparison.OrdinalIgnoreCase)))
                throw new DuplicateRecordException("Privilege");

            theSystem.Privileges.Add(obj);
            return true;
        }

        #endregion
    }
}
