/*
 * Command that adds a custom list type to DorlaBexSystem.CustomListTypes after three uniqueness
 * checks. Each failed check throws the same DuplicateRecordException, so callers cannot tell which
 * rule failed. On success, Execute returns true.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddCustomListTypeCommand : ICommand
    {
        private ICustomListType obj;

        public AddCustomListTypeCommand(ICustomListType obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            // The first check is that the record Id must be unused.
            if ((system as DorlaBexSystem).CustomListTypes.Any(cl=>cl.Id.Equals(obj.Id)))
            {
                throw new DuplicateRecordException("CustomListType");
            }
            // The second check is that CustomListTypeId must also be unused, independently of Id.
            if (s.CustomListTypes.Any(cl => cl.CustomListTypeId.Equals(obj.CustomListTypeId)))
            {
                throw new DuplicateRecordException("CustomListType");
            }

            // The third check is that the description must be unique across all types, ignoring
            // case. Unlike custom list entries, it is not scoped by an id.
            if (s.CustomListTypes.Any(cl => cl.Description.Equals(obj.Description, StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new DuplicateRecordException("CustomListType");
            }

            s.CustomListTypes.Add(obj);
            return true;
        }

        #endregion
    }
}
