/*
 * Command that inserts one account into the DorlaBexSystem held by the Bamboo.Prevalence engine.
 * The account is validated when the command is built. Execute throws DuplicateRecordException if
 * Accounts already contains it; otherwise it adds the account and returns true.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddAccountCommand : ICommand
    {
        private IAccount obj;

        public AddAccountCommand(IAccount obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;

            // The duplicate test is whatever Contains uses on the Accounts collection, not a
            // comparison of Id or name fields.
            if ((system as DorlaBexSystem).Accounts.Contains(obj))
            {
                throw new DuplicateRecordException("Account");
            }
            
            s.Accounts.Add(obj);
            return true;
        }

        #endregion
    }
}
