/*
 * Repository for photos stored as IDocument objects in the prevalent system's Photos collection.
 * All reads that collection directly. Adding and deleting a photo become AddPhotoCommand and
 * DeletePhotoCommand objects built from the given document.
 */
using System;
using System.Linq;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
	public class PhotoRepository : PrevalenceRepository<IDocument>, IPhotoRepository
	{
        public PhotoRepository(PrevalenceEngine context) :
            base(context) 
		{
			
		}

        /// <summary>
        /// Reads Photos directly instead of going through Find.
        /// </summary>
        public IQueryable<IDocument> All()
        {
            return this.QualetecContext.Photos.AsQueryable();
        }

        public override IQueryable<IDocument> Find()
        {
            throw new NotImplementedException();
        }

        protected override Bamboo.Prevalence.ICommand CreateDeleteCommand(IDocument obj)
        {
            return new DeletePhotoCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateInsertCommand(IDocument obj)
        {
            return new AddPhotoCommand(obj);
        }

        protected override Bamboo.Prevalence.ICommand CreateUpdateCommand(IDocument obj)
        {
            throw new NotImplementedException();
        }
    }
}
