/*
 * Prevalence command that issues the next customer code for a numbering key. It advances that
 * key's stored counter, zero-pads it to the setting's Length, and keeps advancing until the code
 * matches no supplier or customer code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class GenerateNewCustomerNumberCommand:ICommand
    {
        private string key;
        public GenerateNewCustomerNumberCommand(string key)
        {
            // Null, empty or whitespace keys are rejected at construction, and Execute repeats the
            // same check.
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentNullException("key");
            }

            this.key = key;
        }

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentNullException("key");
            }

            var number = GetByKey(key, theSystem);

            if (number==null)
            {
                throw new RecordNotFoundException("Key not found");
            }
            // The counter is advanced before the first code is formed, so the returned code is at
            // least one past the stored value, and every number skipped here stays consumed on the
            // setting.
            number.NextNumber += 1;
            string myCode = GetInitialNumber(number);

            bool mycodeexist = CustomerCodeExist(theSystem.Suppliers, theSystem.Customers, myCode);
            // Trace with NextNumber 41 and Length 6: the code becomes "000042"; if a supplier or
            // customer already has "000042", the counter moves to 43 and "000043" is checked.
            while (mycodeexist)
            {
                number.NextNumber = number.NextNumber + 1;
                myCode = GetInitialNumber(number);

                mycodeexist = CustomerCodeExist(theSystem.Suppliers, theSystem.Customers, myCode);
            }

            return myCode;
        }

        private string GetInitialNumber(NumberSetting number)
        {
            string myCode = number.NextNumber.ToString();
            // Pads on the left only; a number with more digits than Length comes back unchanged,
            // for example 1234 with Length 3 gives "1234".
            while (myCode.Length < number.Length)
            {
                myCode = "0" + myCode;
            }

            return myCode;
        }


        private NumberSetting GetByKey(string key, DorlaBexSystem theSystem)
        {
            // Returns the first setting whose Key matches exactly and case-sensitively, or null
            // when none does.
            return theSystem.Numbers.Where(n => n.Key == key).FirstOrDefault();
        }

        /// <summary>
        /// Gets whether the entity code already exist in the supplier and customer
        /// collections
        /// </summary>
        /// <param name="entityCode">The entity code to check against the
        /// customer and supplier</param>
        /// <returns>true if the value exist, otherwise false</returns>
        private bool CustomerCodeExist(IEnumerable<ISupplier> suppliers,
                                      IEnumerable<ICustomer> customers, string entityCode)
        {
            // Supplier and customer codes are merged into one sequence and compared with ordinal
            // string Equals, so "000042" and "42" are distinct.
            var entityEntities = suppliers.Select(s => new { EntityCode = s.SupplierCode })
                                          .Concat(
                                          customers.Select(
                                          c => new { EntityCode = c.CustomerCode }));
            return entityEntities.Any(e => e.EntityCode.Equals(entityCode));
        }

    }
}
