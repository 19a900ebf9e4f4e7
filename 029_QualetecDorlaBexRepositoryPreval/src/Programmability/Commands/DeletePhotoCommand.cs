/*
 * Removes a photo document from the prevalent DorlaBexSystem by Id, and does nothing when no photo
 * matches.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Exceptions;

namespace Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands
{
    [Serializable]
    public class DeletePhotoCommand : ICommand
    {
        private IDocument obj;
        public DeletePhotoCommand(IDocument obj)
        {
            this.obj = obj;
        }

        #region ICommand Members

        /// <summary>
        /// Declared public rather than as an explicit ICommand member, so it can also be called
        /// directly on the class. It returns true in both cases.
        /// </summary>
        public object Execute(object system)
        {
            var theSystem = system as Domain.Collections.DorlaBexSystem;
            var photo = theSystem.Photos.FirstOrDefault(q => q.Id == obj.Id);
            if (photo != null)
                theSystem.Photos.Remove(photo);

            return true;
        }
        #endregion
    }
}
