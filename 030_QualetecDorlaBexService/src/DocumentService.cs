/*
 * Exposes document summaries, photos, blobs and notes as a per-call WCF service. Each operation is
 * session-checked by BaseService.Execute and then forwarded to a business service on
 * BusinessServices, with exceptions returned as Success = false.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall creates a new instance per request, and the class stores nothing between calls.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class DocumentService : BaseService,
          IDocumentService
        , IBlobService
        , INoteService
    {
        public DocumentService()
        {

        }

        #region IDocumentService

        /// <summary>
        /// Summaries and photos go to BusinessServices.Document.
        /// </summary>
        public FindDocumentSummaryResponse FindDocumentSummary(FindDocumentSummaryRequest request)
        {
            return Execute(r => BusinessServices.Document.FindDocumentSummary(r), request);
        }

        public FindPhotoResponse FindPhoto(FindPhotoRequest request)
        {
            return Execute(r => BusinessServices.Document.FindPhoto(r), request);
        }

        /// <summary>
        /// Photos are saved and deleted through separate single business calls; there is no
        /// separate add operation.
        /// </summary>
        public SavePhotoResponse SavePhoto(SavePhotoRequest request)
        {
            return Execute(r => BusinessServices.Document.SavePhoto(r), request);
        }

        public DeletePhotoResponse DeletePhoto(DeletePhotoRequest request)
        {
            return Execute(r => BusinessServices.Document.DeletePhoto(r), request);
        }

        #endregion

        #region IBlobService

        /// <summary>
        /// Blob operations go to BlobBusinessService.
        /// </summary>
        public FindBlobResponse FindBlob(FindBlobRequest request)
        {
            return Execute(r => BusinessServices.BlobBusinessService.FindBlob(r), request);
        }

        public AddBlobResponse AddBlob(AddBlobRequest request)
        {
            return Execute(r => BusinessServices.BlobBusinessService.AddBlob(r), request);
        }

        /// <summary>
        /// UpdateBlob calls SaveBlob rather than a method named UpdateBlob, so changes to update
        /// behaviour belong in SaveBlob.
        /// </summary>
        public UpdateBlobResponse UpdateBlob(UpdateBlobRequest request)
        {
            return Execute(r => BusinessServices.BlobBusinessService.SaveBlob(r), request);
        }

        public DeleteBlobResponse DeleteBlob(DeleteBlobRequest request)
        {
            return Execute(r => BusinessServices.BlobBusinessService.DeleteBlob(r), request);
        }

        #endregion

        #region INoteService

        /// <summary>
        /// Same routing as INoteService in AccountReceivableService, so a note handled through
        /// either service reaches the same NoteBusinessService methods.
        /// </summary>
        public FindNoteResponse FindNote(FindNoteRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.FindNote(r), request);
        }

        public FindNoteSummaryResponse FindNoteSummary(FindNoteSummaryRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.FindNoteSummary(r), request);
        }

        public SaveNoteResponse SaveNote(SaveNoteRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.SaveNote(r), request);
        }

        public DeleteNoteResponse DeleteNote(DeleteNoteRequest request)
        {
            return Execute(r => BusinessServices.NoteBusinessService.DeleteNote(r), request);
        }

        #endregion
    }
}
