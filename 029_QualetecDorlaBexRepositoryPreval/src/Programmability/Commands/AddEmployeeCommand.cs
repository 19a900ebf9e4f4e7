/*
 * Command that validates an employee when it is built and adds it to DorlaBexSystem.Employees on
 * Execute.
 */
using System;
using Bamboo.Prevalence;

using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddEmployeeCommand : ICommand
    {
        IEmployee _employee;

        public AddEmployeeCommand(IEmployee employee)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(employee);
            _employee = employee;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            
            // The duplicate test depends on the Employees collection's Contains. A match raises
            // ArgumentException, not DuplicateRecordException.
            if ((system as DorlaBexSystem).Employees.Contains(_employee))
            {
                throw new ArgumentException("Duplicate employee not allowed");
            }
            
          s.Employees.Add(_employee);
            // Returns the employee object itself, not true as most sibling commands do.
            return _employee;
        }

        #endregion
    }
}
