/*
 * Applies an edited location to the stored one with the same Id, rejecting a name that another
 * location already uses. The name check skips the location's own Id, so changing only the case of
 * its own name passes.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{


    [System.Serializable]
    public class UpdateLocationCommand : ICommand
    {
        private ILocation obj;
        public UpdateLocationCommand(ILocation obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }


        object ICommand.Execute(object system)
        {
            ILocation item = (system as DorlaBexSystem).Locations[obj.Id];
            // Names compare ignoring case under the invariant culture. This check runs before the
            // not-found check, so a missing Id whose name clashes raises DuplicateRecordException.
            if ((system as DorlaBexSystem).Locations.Any(l => l.LocationName.Equals(obj.LocationName, StringComparison.InvariantCultureIgnoreCase) && l.Id != obj.Id))
                throw new DuplicateRecordException("Duplicate location");

            if (item == null)
                throw new RecordNotFoundException("Location");

            Helper.Convert(obj, item);
            return true;
        }
    }
}
