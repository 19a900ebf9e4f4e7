/*
 * Produces the next supplier code from a stored counter, skipping any value already used as a
 * supplier code or a customer code. Execute advances NextNumber, zero-pads it to the setting's
 * Length with no prefix or suffix, and repeats until SupplierCodeExist finds no match. The stored
 * counter therefore ends on the returned value. For example, NextNumber 9 with Length 4 gives
 * 0010; if a customer already has 0010, the next try is 0011.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class GenerateNewSupplierNumberCommand : ICommand
    {
        private readonly string key;

        public GenerateNewSupplierNumberCommand(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException("key");

            this.key = key;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var theSystem = system as DorlaBexSystem;

            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException("key");

            var number = GetByKey(key, theSystem);

            if (number == null)
                throw new RecordNotFoundException("Key not found");

            number.NextNumber = number.NextNumber + 1;
            var generatedNumber = GetInitialNumber(number);

            // Each retry also advances the stored counter, so later runs start after the codes
            // skipped here.
            while (SupplierCodeExist(theSystem.Suppliers, theSystem.Customers, generatedNumber))
            {
                number.NextNumber = number.NextNumber + 1;
                generatedNumber = GetInitialNumber(number);
            }

            return generatedNumber;
        }

        #endregion

        private string GetInitialNumber(NumberSetting number)
        {
            var result = number.NextNumber.ToString();

            while (result.Length < number.Length)
                result = "0" + result;

            return result;
        }

        private NumberSetting GetByKey(string key, DorlaBexSystem theSystem)
        {
            return theSystem.Numbers.Where(n => n.Key == key).FirstOrDefault();
        }

        private bool SupplierCodeExist(IEnumerable<ISupplier> suppliers,
                                       IEnumerable<ICustomer> customers,
                                       string entityCode)
        {
            // Supplier and customer codes share one pool, and the comparison is ordinal and
            // case-sensitive.
            return suppliers.Select(s => new { EntityCode = s.SupplierCode })
                        .Concat(customers.Select(c => new { EntityCode = c.CustomerCode }))
                        .Any(e => e.EntityCode.Equals(entityCode));
        }
    }
}
