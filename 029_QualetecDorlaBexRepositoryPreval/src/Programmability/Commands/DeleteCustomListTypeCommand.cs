/*
 * Prevalence command that removes the stored ICustomListType whose Id matches the given object,
 * throwing RecordNotFoundException when there is none.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteCustomListTypeCommand : ICommand
    {
        private ICustomListType obj;

        public DeleteCustomListTypeCommand(ICustomListType obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            ICustomListType item = theSystem.CustomListTypes[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("CustomListType");

            // The instance found in the collection is removed, not obj, so obj need only carry the
            // right Id; Remove's own result is returned.
            return theSystem.CustomListTypes.Remove(item);
        }

        #endregion
    }
}
