/*
 * A serializable prevalence command that adds a location to the DorlaBexSystem. Locations are kept
 * unique by name, not by Id.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddLocationCommand : ICommand
    {
        private ILocation obj;

        public AddLocationCommand(ILocation obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // Names are compared ignoring case in the invariant culture, so "Bay 1" and "BAY 1"
            // clash. Two locations with the same Id but different names both get in.
            if (theSystem.Locations.Any(l => l.LocationName.Equals(obj.LocationName, StringComparison.InvariantCultureIgnoreCase)))
                throw new DuplicateRecordException("Duplicate location");

            theSystem.Locations.Add(obj);
            return true;
        }

        #endregion
    }
}
