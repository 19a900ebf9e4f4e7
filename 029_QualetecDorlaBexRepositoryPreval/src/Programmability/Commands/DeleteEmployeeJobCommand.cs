using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteEmployeeJobCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteEmployeeJobCommand" /> class.
        /// </summary>
        /// <param name="obj">IEmployeeJob</param>
        public DeleteEmployeeJobCommand(IEmployeeJob obj)
        {

            this.obj = obj;
        }

        /// <summary>
        /// Execute method to be implemented by the commands if they need to change the state of the system.
        /// </summary>
        /// <param name="system">Object on which the command needs to perform.</param>
        /// <returns>Object result of the command execution.</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;
            IEmployeeJob job = dorlaBexSystem.EmployeeJobs[this.obj.Id];
            if (job == null)
            {
                throw new RecordNotFoundException("EmployeeJob");
            }
            else
            {
                return dorlaBexSystem.EmployeeJobs.Remove(job);
            }
        }

        /// <summary>
        /// Object Variable (IEmployeeJob)
        /// </summary>
        private IEmployeeJob obj;

    }
}
