/*
 * Applies an edited parts order to the stored order with the same Id and returns true. When no
 * order is stored, it raises the RecordNotFoundException from the repository's own exceptions
 * namespace.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// Serializable so the prevalence engine can write the command to its log and replay it when it
    /// rebuilds the system.
    /// </summary>
    [System.Serializable]
    public class UpdatePartsTraderOrder : ICommand
    {
        private IPartsTraderOrder obj;
        public UpdatePartsTraderOrder(IPartsTraderOrder obj)
        {
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            IPartsTraderOrder item = (system as DorlaBexSystem).PartsTraderOrders[obj.Id];
            if (item == null)
                throw new RecordNotFoundException("PartsTraderOder");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
