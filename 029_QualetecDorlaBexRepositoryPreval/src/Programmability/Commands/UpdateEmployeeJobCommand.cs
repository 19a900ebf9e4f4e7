/*
 * Prevalence command that updates the stored IEmployeeJob with the same Id through Helper.Convert,
 * throwing RecordNotFoundException when no such job exists.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateEmployeeJobCommand : ICommand
    {
        private IEmployeeJob obj;

        public UpdateEmployeeJobCommand(IEmployeeJob obj)
        {
            // Input is validated on construction, before any lookup.
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // An unknown Id fails here instead of adding a record, so this command cannot create
            // employee jobs.
            IEmployeeJob item = theSystem.EmployeeJobs[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("EmployeeJob");

            Helper.Convert(obj, item);
            return true;
        }

        #endregion
    }
}
