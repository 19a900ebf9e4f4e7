using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteBlobCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteBlobCommand" /> class.
        /// </summary>
        /// <param name="obj">IBlob</param>
        public DeleteBlobCommand(IBlob obj)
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
            IBlob blob = dorlaBexSystem.Blobs[this.obj.Id];
            if (blob == null)
            {
                throw new RecordNotFoundException("Blob");
            }
            else
            {
                return dorlaBexSystem.Blobs.Remove(blob);
            }
        }

        /// <summary>
        /// Object Variable (IBlob)
        /// </summary>
        private IBlob obj;
    }
}
