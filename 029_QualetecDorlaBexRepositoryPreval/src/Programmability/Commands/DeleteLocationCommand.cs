/*
 * Deletes one location from the prevalent DorlaBexSystem, found by the Id of the location passed
 * in.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteLocationCommand : ICommand
    {
        private ILocation obj;

        public DeleteLocationCommand(ILocation obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // A null result stops the command with RecordNotFoundException. Otherwise the stored
            // location is removed and Remove's return value is the result.
            ILocation oldObject = theSystem.Locations[obj.Id];

            if (oldObject == null)
                throw new RecordNotFoundException("Location not found");

            return theSystem.Locations.Remove(oldObject);
        }
        #endregion
    }
}
