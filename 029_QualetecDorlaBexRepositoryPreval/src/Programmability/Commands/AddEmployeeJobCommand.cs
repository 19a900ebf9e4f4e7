/*
 * Command that validates an employee-to-job link when it is built and adds it to
 * DorlaBexSystem.EmployeeJobs on Execute, returning true on success.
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
    public class AddEmployeeJobCommand : ICommand
    {
        private IEmployeeJob obj;

        public AddEmployeeJobCommand(IEmployeeJob obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;

            // Uniqueness is on the pair of ids. Employee 5 on job 9 is rejected if that pair
            // exists, while employee 5 on job 10 is accepted.
            if ((system as DorlaBexSystem).EmployeeJobs.FirstOrDefault(ej => ej.EmployeeId == obj.EmployeeId && ej.JobId == obj.JobId) != null)
            {
                throw new DuplicateRecordException("EmployeeJob");
            }
            
            s.EmployeeJobs.Add(obj);
            return true;
        }

        #endregion
    }
}
