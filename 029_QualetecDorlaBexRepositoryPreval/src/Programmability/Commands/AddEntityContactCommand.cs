/*
 * Command that links a contact to an entity in DorlaBexSystem.EntityContacts, with no validation,
 * and returns the link on success.
 */
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.Collections;
using Bamboo.Prevalence;
using System.Linq;
using System;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddEntityContactCommand : ICommand
    {
        private IEntityContact obj;

        public AddEntityContactCommand(IEntityContact obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            // A duplicate is the same ContactId together with the same EntityId; either id alone
            // may repeat.
            if ((system as DorlaBexSystem).EntityContacts.Any(c=>c.ContactId == obj.ContactId && c.EntityId == obj.EntityId))
            {
                // This throws a plain Exception, so only a general catch handles it.
                throw new Exception("Duplicate entity contact.");
            }

            s.EntityContacts.Add(obj);
            return obj;
        }

        #endregion
    }
}
