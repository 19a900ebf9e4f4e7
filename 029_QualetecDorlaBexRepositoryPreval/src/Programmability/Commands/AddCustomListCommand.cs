/*
 * Command that adds a custom list entry to DorlaBexSystem.CustomList with no validation. It uses
 * the DuplicateRecordException from the Repository.Prevalence.Exceptions namespace, not the one
 * from Service.Common.Exceptions used by several sibling commands. On success, Execute returns
 * true.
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
    public class AddCustomListCommand : ICommand
    {
        private ICustomList obj;

        public AddCustomListCommand(ICustomList obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;
            // The first rule is that the entry's Id must be unused.
            if ((system as DorlaBexSystem).CustomList.Any(cl => cl.Id.Equals(obj.Id)))
            {
                throw new DuplicateRecordException("CustomList");
            }
            // The second rule is that within one CustomListId, descriptions must differ ignoring
            // case. For example, "Red" under list 3 is rejected if "RED" exists under list 3, but
            // it is allowed under list 4.
            if (s.CustomList.Any(cl => cl.CustomListId.Equals(obj.CustomListId) && cl.Description.Equals(obj.Description, StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new DuplicateRecordException("CustomList");
            }

            s.CustomList.Add(obj);
            return true;
        }

        #endregion
    }
}
