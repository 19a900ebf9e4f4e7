/*
 * Deletes one product price book from the prevalent DorlaBexSystem, and throws
 * RecordNotFoundException when none matches the given Id.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteProductPriceBookCommand : ICommand
    {
        private IProductPriceBook obj;

        public DeleteProductPriceBookCommand(IProductPriceBook obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // The price book is found by a linear FirstOrDefault scan that uses Equals on Id
            // instead of an indexer, so the first match in collection order is the one removed.
            IProductPriceBook oldObject = theSystem.ProductPriceBooks.FirstOrDefault(p => p.Id.Equals(obj.Id));
            if (oldObject == null)
                throw new RecordNotFoundException("product price book");

            return theSystem.ProductPriceBooks.Remove(oldObject);
        }
        #endregion
    }
}
