/*
 * Deletes a customer from the system state by Id as a serializable prevalence command.
 */
using System;
using System.Collections.Generic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteCustomerCommand : ICommand
    {
        private ICustomer _customer;

        public DeleteCustomerCommand(ICustomer customer)
        {
            _customer = customer;
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        public object Execute(object system)
        {
            DorlaBexSystem dorlaBexSystem = system as DorlaBexSystem;

			// The indexer returns null for an unknown Id, which throws here before Remove is
			// reached.
			if (dorlaBexSystem.Customers[_customer.Id]==null)
                throw new ArgumentNullException("customer not found");

			// Removes the instance held by the system, fetched again by Id, and returns Remove's
			// own result rather than a fixed true.
			return dorlaBexSystem.Customers.Remove(dorlaBexSystem.Customers[_customer.Id]);
        }
    }
}
