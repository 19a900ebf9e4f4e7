/*
 * Prevalence command that increments the counter of a numbering key and returns the new value,
 * throwing RecordNotFoundException when no setting has that key.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class GenerateNewIntNumberCommand:ICommand
    {
        private string key;
        public GenerateNewIntNumberCommand(string key)
        {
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

            if (number == null)
            {
                throw new RecordNotFoundException("Key not found");
            }

            // The stored value is advanced before it is returned, so a setting at 7 yields 8 and
            // stays at 8 for the next call.
            number.NextNumber = number.NextNumber + 1;
            return number.NextNumber;
        }

        
        private Domain.DomainObjects.NumberSetting GetByKey(string key, DorlaBexSystem theSystem)
        {
            // If several settings share a key, only the first in the collection's order is used.
            return theSystem.Numbers.Where(n => n.Key == key).FirstOrDefault();
        }

    }
}
