/*
 * Deletes an employee from the system state by Id as a serializable prevalence command.
 */
using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteEmployeeCommand : ICommand
    {
        private IEmployee _employee;

        public DeleteEmployeeCommand(IEmployee employee)
        {
            _employee = employee;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

			// An Id the system does not hold yields null from the indexer and throws, leaving the
			// state unchanged.
			if(dorlaBexSystem.Employees[_employee.Id]==null)
                throw new ArgumentNullException("Employee not found");

			// Removes the system's own instance for that Id and passes Remove's result back to the
			// caller.
			return dorlaBexSystem.Employees.Remove(dorlaBexSystem.Employees[_employee.Id]);
        }
        
    }
}
