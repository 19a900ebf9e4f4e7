/*
 * Command that validates a customer when it is built and adds it to DorlaBexSystem.Customers on
 * Execute, returning the customer.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;

using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddCustomerCommand : ICommand
    {
        ICustomer _customer;

        public AddCustomerCommand(ICustomer customer)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(customer);
            _customer = customer;
        }

        /// <summary>
        /// Execute is implemented publicly rather than explicitly, so it can be called on the
        /// command type itself as well as through ICommand.
        /// </summary>
        public object Execute(object system)
        {
            var s = system as DorlaBexSystem;

            if ((system as DorlaBexSystem).Customers.Contains(_customer))
            {
                // A duplicate raises ArgumentException here rather than DuplicateRecordException,
                // so callers catching the latter will not see it.
                throw new ArgumentException("Not allowed duplicate customer");
            }
            
            s.Customers.Add(_customer);
            return _customer;
        }
    }
}
