/*
 * A serializable prevalence command that adds a number setting to the DorlaBexSystem. Settings are
 * kept unique by Key, not by Id.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddNumberSettingCommand : ICommand
    {
        private NumberSetting obj;

        public AddNumberSettingCommand(NumberSetting obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Keys are compared ignoring case in the invariant culture, so "invoice" clashes with
            // "INVOICE" and nothing is added.
            if (theSystem.Numbers.Any(n => n.Key.Equals(obj.Key, StringComparison.InvariantCultureIgnoreCase)))
                throw new DuplicateRecordException("Number setting");

            theSystem.Numbers.Add(obj);
            return true;
        }

        #endregion
    }
}
