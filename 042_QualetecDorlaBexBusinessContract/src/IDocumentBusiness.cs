/*
 * Declares the document business contract: photo save, find and delete, a document summary search,
 * and a helper that adds photos within a caller's unit of work.
 */
using System.Collections.Generic;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IDocumentBusiness
    {
        SavePhotoResponse SavePhoto(SavePhotoRequest request);
        FindDocumentSummaryResponse FindDocumentSummary(FindDocumentSummaryRequest request);
        FindPhotoResponse FindPhoto(FindPhotoRequest request);
        DeletePhotoResponse DeletePhoto(DeletePhotoRequest request);
        /// <summary>
        /// Takes the concrete UnitOfWork, not IUnitOfWork, and returns void; existingPhotos is
        /// optional and defaults to null.
        /// </summary>
        void ProcessAddPhoto(SavePhotoRequest request, UnitOfWork uow, List<IDocument> existingPhotos = null);
    }
}
