/*
 * Prevalence command that validates an edited customer when it is built. On execution it applies
 * the edit onto the stored customer with the same Id through Helper.Convert.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class EditCustomerCommand : ICommand
    {
        private ICustomer _customer;
        
        public EditCustomerCommand(ICustomer customer)
        {
            // Validation runs here in the constructor, ahead of any Execute call.
            ValidationHelper.EnsureFieldValid(customer);
            _customer = customer;
        }

        public object Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;
            var oldCustomer = theSystem.Customers[_customer.Id];

            if (oldCustomer == null)
            {
                // A missing customer raises ArgumentException here rather than
                // RecordNotFoundException.
                throw new ArgumentException("Customer not found");
            }

            Helper.Convert(_customer, oldCustomer);
            return true;
        }
    }
}
