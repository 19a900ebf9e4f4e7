/*
 * Command that adds a blob to DorlaBexSystem.Blobs with no validation and no duplicate check.
 * Execute returns true.
 */
using System;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class AddBlobCommand : ICommand
    {
        private IBlob obj;

        public AddBlobCommand(IBlob obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            (system as DorlaBexSystem).Blobs.Add(obj);
            return true;
        }

        #endregion
    }
}
