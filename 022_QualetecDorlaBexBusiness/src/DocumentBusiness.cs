/*
 * Saves, lists and deletes photo documents through the Photo repository, and also answers document
 * summary requests with a fixed result. SavePhoto and ProcessAddPhoto both rely on GetPhotoToSave,
 * which looks a photo up by Id and either fills a new Document or overwrites the fields of the
 * existing one, reporting which through an out flag. SavePhoto registers new photos as new and
 * existing ones as changed. ProcessAddPhoto registers only the new ones and leaves the commit to
 * whoever owns the unit of work passed in. The writing methods validate the session first and
 * commit at the end, while FindPhoto needs no session.
 */
using Qualetec.DorlaBex.Business.Contract;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using System;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.Validation;
using Document = Qualetec.DorlaBex.Service.Common.DTO.Document;

namespace Qualetec.DorlaBex.Business
{
    public class DocumentBusiness : IDocumentBusiness
    {
        public SavePhotoResponse SavePhoto(SavePhotoRequest request)
        {
            //validate session key and find session
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            //start unit of work to save data
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                // GetPhotoToSave resets newData on every call, so the flag never carries over from
                // one photo to the next.
                bool newData = false;
                // Each photo costs one repository lookup; a null Photos collection makes the
                // foreach throw before the commit is reached.
                foreach (var photoItem in request.Photos)
                {
                    var photoToSave = GetPhotoToSave(photoItem, out newData);
                    if (newData)
                    {
                        uow.RegisterNew(photoToSave, Repositories.Photo);
                    }
                    else
                    {
                        uow.RegisterChanged(photoToSave, Repositories.Photo);
                    }
                }
                uow.Commit();

                //return response
                return new SavePhotoResponse()
                {
                    Success = true
                };
            }
        }

        /// <summary>
        /// The request is not read; every call returns the single summary built below.
        /// </summary>
        public FindDocumentSummaryResponse FindDocumentSummary(FindDocumentSummaryRequest request)
        {
            List<DocumentSummary> doc = new List<DocumentSummary>();
                    doc.Add(new DocumentSummary()
                    {
                        DocumentName = "Test document 1",
                        Description = "Testing document",
                        FileName = "my-test-document.png",
                        FileExtension = "png"
                    });
                    return new FindDocumentSummaryResponse()
                               {
                                   Success = true,
                                   Documents = doc.ToArray(),
                               };
        }

        public FindPhotoResponse FindPhoto(FindPhotoRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            var query = Repositories.Photo.All();
            // Guid.Empty means no owner filter, so all photos are returned; any other value keeps
            // only photos with that OwnerId.
            if (request.OwnerId != Guid.Empty)
            {
                query = query.Where(q => q.OwnerId == request.OwnerId);
            }
            return new FindPhotoResponse()
                       {
                           Success = true,
                           Photos = Helper.Convert<IDocument, Document>(query).ToArray()
                       };
        }

        public DeletePhotoResponse DeletePhoto(DeletePhotoRequest request)
        {
            //validate session key and find session
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            //start unit of work to save data
            using (UnitOfWork uow = new UnitOfWork(session))
            {
                // Where is deferred, so this query is evaluated once by Any and again by the
                // foreach below.
                var query = Repositories.Photo.All().Where(q => request.DocumentIds.Contains(q.Id));
                // The request fails only when none of the ids match. Ids without a record are
                // otherwise skipped: with ids A and B where only A exists, A is removed and
                // Success is true.
                if (!query.Any())
                {
                    return new DeletePhotoResponse()
                               {
                                   Success = false,
                                   Message = "There is no record to delete."
                               };
                }
                
                var repository = Repositories.Photo;
                foreach (var item in query)
                {
                    uow.RegisterRemoved(item, repository);
                }
                uow.Commit();

                //return response
                return new DeletePhotoResponse()
                           {
                               Success = true
                           };
            }
        }

   


        #region Internal Utility Methods
        /// <summary>
        /// Unlike SavePhoto, photos whose Id already exists are not registered, and nothing is
        /// committed here; the caller's unit of work does that.
        /// </summary>
        public void ProcessAddPhoto(SavePhotoRequest request, UnitOfWork uow, List<IDocument> existingPhotos = null)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // The exception message is the text "photos".
            if (request.Photos == null)
                throw new ArgumentException("photos");

            var repository = Repositories.Photo;
            foreach (var newPhoto in request.Photos)
            {
                // Validation runs per photo inside the loop, so an invalid photo throws after
                // earlier photos in the list were already registered on the caller's unit of work.
                ValidationHelper.EnsureFieldValid(newPhoto);
                bool newData = false;
                var photoToSave = GetPhotoToSave(newPhoto, out newData);
                if (newData)
                {
                    uow.RegisterNew(photoToSave, repository);
                }
            }
        }


        private IDocument GetPhotoToSave(Document photo, out bool newData)
        {
            newData = false;
            IDocument target = null;
            // Existence is decided only by matching Id. A new document keeps the DTO's Id, so a
            // later save with the same Id finds it and updates it.
            var existingDocument = Repositories.Photo.All().Where(q => q.Id == photo.Id).FirstOrDefault();
            if (existingDocument == null)
            {
                newData = true;
                target = new Domain.DomainObjects.Document();
                target.Id = photo.Id;
            }
            else
            {
                target = existingDocument;
            }
            // All six fields are copied in both cases, so an update replaces each stored value,
            // Content included, with whatever the request carries, null or not.
            target.OwnerId = photo.OwnerId;
            target.DocumentName = photo.DocumentName;
            target.Description = photo.Description;
            target.FileName = photo.FileName;
            target.FileExtension = photo.FileExtension;
            target.Content = photo.Content;

            return target;
        }
        #endregion
    }
}
