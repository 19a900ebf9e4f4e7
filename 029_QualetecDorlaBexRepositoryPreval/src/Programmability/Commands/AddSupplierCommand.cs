using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.Validation;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Domain.Collections;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    /// <summary>
    /// AddSupplierCommand
    /// </summary>
    [Serializable]
    public class AddSupplierCommand : ICommand
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddSupplierCommand" /> class.
        /// </summary>
        /// <param name="obj">ISupplier</param>
        public AddSupplierCommand(ISupplier obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system">Object DorlaBexSystem</param>
        /// <returns>Object</returns>
        object ICommand.Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

            if ((system as DorlaBexSystem).Suppliers.Contains(obj))
            {
                throw new DuplicateRecordException("Duplicate supplier not allowed");
            }

            dorlaBexSystem.Suppliers.Add(obj);
            return true;
        }

        /// <summary>
        /// Object Variable (ISupplier)
        /// </summary>
        private ISupplier obj;
    }
}
