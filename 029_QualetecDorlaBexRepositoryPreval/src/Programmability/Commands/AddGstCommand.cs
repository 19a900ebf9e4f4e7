/*
 * Command that validates a GST code when it is built and adds it to DorlaBexSystem.Gsts on
 * Execute, returning true on success.
 */
using System;
using System.Linq;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.Validation;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddGstCommand : ICommand
    {
        private IGstCode obj;

        public AddGstCommand(IGstCode obj)
        {
            ValidationHelper.EnsureFieldValid(obj);
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var s = system as DorlaBexSystem;

            // What counts as a duplicate is decided by the Gsts collection's Contains, not by a
            // comparison of the code's fields. A match throws DuplicateRecordException.
            if ((system as DorlaBexSystem).Gsts.Contains(obj))
            {
                throw new DuplicateRecordException("Gst");
            }
            
            s.Gsts.Add(obj);
            return true;
        }

        #endregion
    }
}
