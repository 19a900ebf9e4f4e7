/*
 * Deletes the license whose Id matches the given license from the prevalent DorlaBexSystem.
 */
using Qualetec.DorlaBex.Domain.Collections;
using System;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteLicenseCommand : ICommand
    {
        private ILicense obj;

        public DeleteLicenseCommand(ILicense obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // The lookup result goes straight to Remove, whatever it is, and Remove's return value
            // is the command's result.
            ILicense _ohs = theSystem.Licenses[obj.Id];

            return theSystem.Licenses.Remove(_ohs);
        }
        #endregion
    }
}
