/*
 * Command that appends an audit log entry to DorlaBexSystem.AuditLogs unless an entry with the
 * same Id is already there.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddAuditCommand : ICommand
    {
        private IAuditLog obj;

        public AddAuditCommand(IAuditLog obj)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var dorlaBexSystem = system as DorlaBexSystem;
            // A repeated Id is skipped without an error, and the passed entry is returned either
            // way, so the result does not show whether the entry was stored.
            if (dorlaBexSystem.AuditLogs.FirstOrDefault(a => a.Id == obj.Id) == null)
            {
                dorlaBexSystem.AuditLogs.Add(obj);
            }

            return obj;
        }

        #endregion
    }
}
