/*
 * Finds, adds, replaces and deletes stored blobs, each holding content together with an owner id.
 * Lookup goes straight to the blob repository. Each write validates the request's session,
 * registers one blob change in a unit of work bound to that session, and commits. Saves and
 * deletes both find the existing blob through GetBlob, which takes the first record the repository
 * returns for the given id.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Validation;
using Blob = Qualetec.DorlaBex.Service.Common.DTO.Blob;
using Qualetec.DorlaBex.DomainConverter;
using System.Linq;

namespace Qualetec.DorlaBex.Business
{
    public class BlobBusiness: IBlobBusiness
    {
        /// <summary>
        /// Success is set to true even when no blob matches, in which case Blobs is an empty array.
        /// </summary>
        public FindBlobResponse FindBlob(FindBlobRequest request)
        {
            var result = Repositories.BlobRepository.FindBlob(request);
            var response = new FindBlobResponse
            {
                Success = true,
                Blobs = result.Records.ConvertBlobs().ToArray()
            };

            return response;
        }

        public AddBlobResponse AddBlob(AddBlobRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                // The new blob keeps the Id supplied in the request, since CreateNewBlob copies it
                // rather than generating one.
                var blob = CreateNewBlob(request.Blob);
                uow.RegisterNew(blob, Repositories.BlobRepository);
                uow.Commit();

                var response = new AddBlobResponse
                {
                    Success = true
                };

                return response;
            }
        }

        public UpdateBlobResponse SaveBlob(UpdateBlobRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                // The stored blob is fetched first, so saving an unknown id fails with
                // KeyNotFoundException before anything is registered.
                var blob = GetBlobToSave(request.Blob);
                uow.RegisterChanged(blob, Repositories.BlobRepository);
                uow.Commit();
                var response = new UpdateBlobResponse
                {
                    Success = true
                };

                return response;
            }

        }

        public DeleteBlobResponse DeleteBlob(DeleteBlobRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);

            using (var uow = new Repository.UnitOfWork(session))
            {
                var blob = GetBlob(request.BlobId);
                uow.RegisterRemoved(blob, Repositories.BlobRepository);
                uow.Commit();

                var response = new DeleteBlobResponse
                {
                    Success = true
                };

                return response;
            }
        }

        /// <summary>
        /// Copies Id, OwnerId and Content from the DTO onto a new domain blob.
        /// </summary>
        private IBlob CreateNewBlob(Blob blob)
        {
            var domainBlob = new Domain.DomainObjects.Blob();
            domainBlob.Id = blob.Id;
            domainBlob.OwnerId = blob.OwnerId;
            domainBlob.Content = blob.Content;

            return domainBlob;
        }

        /// <summary>
        /// Only OwnerId and Content are overwritten. The Id used for the lookup stays as loaded.
        /// </summary>
        private IBlob GetBlobToSave(Blob blob)
        {
            var domainBlob = GetBlob(blob.Id);
            if (domainBlob == null)
                throw new KeyNotFoundException(string.Format("Blob {0} was not found.", blob.Id));
            domainBlob.OwnerId = blob.OwnerId;
            domainBlob.Content = blob.Content;

            return domainBlob;
        }

        /// <summary>
        /// Returns null when no record matches the id. GetBlobToSave turns that null into a
        /// KeyNotFoundException.
        /// </summary>
        private IBlob GetBlob(Guid blobId)
        {
            return Repositories.BlobRepository.FindBlob(new FindBlobRequest {BlobId = blobId}).Records
                    .FirstOrDefault();
        }
    }
}
