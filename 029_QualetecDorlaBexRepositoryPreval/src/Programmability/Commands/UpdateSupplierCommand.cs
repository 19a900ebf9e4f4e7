/*
 * Applies an edited supplier to the stored supplier with the same Id. Fields are validated in the
 * constructor.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;


namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class UpdateSupplierCommand : ICommand
    {
        private ISupplier _supplier;

        public UpdateSupplierCommand(ISupplier supplier)
        {
            ValidationHelper.EnsureFieldValid(supplier);
            _supplier = supplier;
        }

        object ICommand.Execute(object system)
        {
            // An unknown Id raises ArgumentException rather than RecordNotFoundException, so
            // callers must catch that type for this command.
            ISupplier item = (system as DorlaBexSystem).Suppliers[_supplier.Id];
            if (item == null)
                throw new ArgumentException("Supplier not found");

            Helper.Convert(_supplier, item);

            return true;
        }
    }
}
