/*
 * Prevalence command that deletes the supplier with the captured supplier's Id, failing with
 * RecordNotFoundException if the lookup returns null.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// Serializable so the prevalence engine can store the command together with its captured
    /// supplier and replay it.
    /// </summary>
    [Serializable]
    public class DeleteSupplierCommand:ICommand
    {
        private ISupplier obj;
        public DeleteSupplierCommand(ISupplier obj)
        {
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = (system as DorlaBexSystem);
            var supplier = theSystem.Suppliers[obj.Id];

            if (supplier == null)
            {
                throw new RecordNotFoundException("supplier not found");
            }

            return theSystem.Suppliers.Remove(supplier);
        }
    }
}
