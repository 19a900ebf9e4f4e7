/*
 * Deletes one kit item from the prevalent DorlaBexSystem's ProductKitItems, found by the Id of the
 * kit item passed in.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteProductKitItemCommand : ICommand
    {
        private IProductKitItem obj;

        public DeleteProductKitItemCommand(IProductKitItem obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A null lookup throws RecordNotFoundException. Otherwise the stored kit item is
            // removed and Remove's return value becomes the result.
            IProductKitItem oldObject = theSystem.ProductKitItems[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("KitItem");

            return theSystem.ProductKitItems.Remove(oldObject);
        }
        #endregion
    }
}
