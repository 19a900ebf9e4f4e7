/*
 * Command that validates a license when it is built and, on Execute, adds it to
 * DorlaBexSystem.Licenses with no duplicate check. Execute returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddLicenseCommand : ICommand
    {
        private ILicense obj;

        public AddLicenseCommand(ILicense obj)
        {
            Qualetec.Validation.ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            (system as DorlaBexSystem).Licenses.Add(obj);
            return true;
        }

        #endregion
    }
}
