/*
 * Command that stores a communication log in DorlaBexSystem.CommunicationLogs, with no validation,
 * keyed by Id.
 */
using System;
using System.Linq;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    using Bamboo.Prevalence;

    using Qualetec.DorlaBex.Domain.Collections;
    using Qualetec.DorlaBex.Model;

    [Serializable]
    public class AddCommunicationLogCommand : ICommand
    {
        private ICommunicationLog obj;

        public AddCommunicationLogCommand(ICommunicationLog obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var systm = system as DorlaBexSystem;

            // A log whose Id is already present is quietly ignored instead of raising an error,
            // and Execute returns true in both cases.
            if (!systm.CommunicationLogs.Any(l => l.Id.Equals(obj.Id)))
            {
                systm.CommunicationLogs.Add(obj);
            }

            return true;
        }

        #endregion
    }
}
