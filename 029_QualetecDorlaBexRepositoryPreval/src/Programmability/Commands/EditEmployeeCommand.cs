/*
 * Prevalence command that applies an edited employee onto the stored employee with the same Id via
 * Helper.Convert; unlike the customer edit, it runs no field validation.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditEmployeeCommand : ICommand
    {
        private IEmployee _employee;

        public EditEmployeeCommand(IEmployee employee)
        {
            _employee = employee;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;
            var oldEmployee = theSystem.Employees[_employee.Id];

            if (oldEmployee==null)
            {
                throw new ArgumentNullException("Employee not found");
            }

            // The stored instance is not replaced in the collection; Helper.Convert receives the
            // edited object first and the stored one second.
            Helper.Convert(_employee, oldEmployee);
            return true;
        }
    }
}
