/*
 * Applies an edited security group to the stored group with the same Id. Fields are validated when
 * the command is built, and success returns true.
 */
using System;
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
    public class UpdateSecurityGroup : ICommand
    {
        private ISecurityGroup obj;
        public UpdateSecurityGroup(ISecurityGroup obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // When no group is stored under the Id, this raises ArgumentNullException rather than
            // RecordNotFoundException, so callers catching the latter will not see it.
            ISecurityGroup role_old = theSystem.SecurityGroups[obj.Id];
            if (role_old == null)
                throw new ArgumentNullException("Role not found");
            Helper.Convert(obj, role_old);
            return true;
        }
    }
}
