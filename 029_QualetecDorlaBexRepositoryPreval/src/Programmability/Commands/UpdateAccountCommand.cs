/*
 * Updates the account stored under the supplied object's Id. The object goes through
 * ValidationHelper.EnsureFieldValid when the command is built, not when it executes. Execute then
 * passes the incoming object and the stored record to Helper.Convert and returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;
using RecordNotFoundException = Qualetec.DorlaBex.Service.Common.Exceptions.RecordNotFoundException;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateAccountCommand : ICommand
    {
        private readonly IAccount obj;

        public UpdateAccountCommand(IAccount obj)
        {
            ValidationHelper.EnsureFieldValid(obj);

            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            var objForModify = theSystem.Accounts[obj.Id];

            if (objForModify == null)
                throw new RecordNotFoundException("Account");

            Helper.Convert(obj, objForModify);

            return true;
        }
    }
}
