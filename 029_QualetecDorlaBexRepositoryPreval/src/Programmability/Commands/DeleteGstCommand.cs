/*
 * Deletes one GST code from the prevalent DorlaBexSystem, looking it up by the Id of the code
 * passed in.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeleteGstCommand : ICommand
    {
        private IGstCode obj;

        public DeleteGstCommand(IGstCode obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            DorlaBexSystem theSystem = system as DorlaBexSystem;

            // The stored instance is removed, not the caller's copy, and whatever Remove returns
            // becomes the command's result.
            IGstCode oldObject = theSystem.Gsts[obj.Id];
            if (oldObject == null)
                throw new RecordNotFoundException("Gst");

            return theSystem.Gsts.Remove(oldObject);
        }
        #endregion
    }
}
