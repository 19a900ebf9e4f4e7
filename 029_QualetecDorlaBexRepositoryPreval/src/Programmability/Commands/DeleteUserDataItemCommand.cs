/*
 * Prevalence command that removes the IUserDataItem stored under the given Id from UserDataItems,
 * throwing RecordNotFoundException when the Id is unknown.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteUserDataItemCommand : ICommand
    {
        private IUserDataItem obj;

        public DeleteUserDataItemCommand(IUserDataItem obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Looking the item up first both yields the not-found error and hands Remove the exact
            // stored instance rather than obj.
            IUserDataItem item = theSystem.UserDataItems[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("UserDataItem");

            return theSystem.UserDataItems.Remove(item);
        }

        #endregion
    }
}
