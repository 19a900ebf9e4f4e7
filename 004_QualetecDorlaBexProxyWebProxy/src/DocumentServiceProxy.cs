/*
 * Gives callers one object that serves the document, blob and note contracts by forwarding every
 * call to an IDocumentServiceChannel through the inherited Execute helper. Each public operation
 * has the same shape: a lambda calls the same-named method on the channel c with the caller's
 * request, and that lambda goes to Execute together with the request. The constructor arguments go
 * unchanged to ServiceProxyBase. GetWebServiceConfig supplies the configuration entry for this
 * service. UserSessionId lets a caller reassign the session after construction.
 */
using Qualetec.DorlaBex.Service.Common;
using System;
namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// Three service contracts plus ISession sit on a single channel type, so document, blob and
    /// note calls all share this instance and its inherited state.
    /// </summary>
    public class DocumentServiceProxy : ServiceProxyBase<IDocumentServiceChannel>, Qualetec.DorlaBex.Service.Contracts.IDocumentService, 
        Qualetec.DorlaBex.Service.Contracts.IBlobService, Qualetec.DorlaBex.Service.Contracts.INoteService, ISession
    {
        /// <summary>
        /// All four arguments are forwarded to the base constructor as they are; nothing here
        /// validates the machine name, port or protocol type.
        /// </summary>
        public DocumentServiceProxy(Guid sessionId, string machineName, int port, int protocolType) : 
            base(sessionId, machineName, port, protocolType)
        {
        }
        /// <summary>
        /// Write-only property that assigns the inherited SessionId. There is no getter here, so
        /// the current value can be read only through the base class.
        /// </summary>
        public Guid UserSessionId
        {
            set { SessionId = value; }
        }
        /// <summary>
        /// Returns the document entry for the whole proxy, so blob and note operations use the same
        /// setting as document operations.
        /// </summary>
        protected override string GetWebServiceConfig()
        {
            return WebServiceConfiguration.Document_WebService_Uri;
        }

        #region DocumentService
        public Qualetec.DorlaBex.Service.Common.Response.FindDocumentSummaryResponse FindDocumentSummary(Qualetec.DorlaBex.Service.Common.Request.FindDocumentSummaryRequest request)
        {
            // The generic arguments bind Execute to this request and response pair. The request is
            // captured by the lambda and is also passed as Execute's second argument.
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindDocumentSummaryRequest, Qualetec.DorlaBex.Service.Common.Response.FindDocumentSummaryResponse>((c) =>
            {
                // c is the channel handed in by Execute. The lambda passes the request through as
                // it is and returns the channel's response unchanged.
                return c.FindDocumentSummary(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.FindPhotoResponse FindPhoto(Qualetec.DorlaBex.Service.Common.Request.FindPhotoRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindPhotoRequest, Qualetec.DorlaBex.Service.Common.Response.FindPhotoResponse>((c) =>
            {
                return c.FindPhoto(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.SavePhotoResponse SavePhoto(Qualetec.DorlaBex.Service.Common.Request.SavePhotoRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.SavePhotoRequest, Qualetec.DorlaBex.Service.Common.Response.SavePhotoResponse>((c) =>
            {
                return c.SavePhoto(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.DeletePhotoResponse DeletePhoto(Qualetec.DorlaBex.Service.Common.Request.DeletePhotoRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.DeletePhotoRequest, Qualetec.DorlaBex.Service.Common.Response.DeletePhotoResponse>((c) =>
            {
                return c.DeletePhoto(request);
            }, request);
        }
        #endregion DocumentService
        #region BlobService
        /// <summary>
        /// Blob operations are declared by IBlobService but are called on IDocumentServiceChannel,
        /// so that channel type must expose FindBlob, AddBlob, UpdateBlob and DeleteBlob as well.
        /// </summary>
        public Qualetec.DorlaBex.Service.Common.Response.FindBlobResponse FindBlob(Qualetec.DorlaBex.Service.Common.Request.FindBlobRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindBlobRequest, Qualetec.DorlaBex.Service.Common.Response.FindBlobResponse>((c) =>
            {
                return c.FindBlob(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.AddBlobResponse AddBlob(Qualetec.DorlaBex.Service.Common.Request.AddBlobRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.AddBlobRequest, Qualetec.DorlaBex.Service.Common.Response.AddBlobResponse>((c) =>
            {
                return c.AddBlob(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.UpdateBlobResponse UpdateBlob(Qualetec.DorlaBex.Service.Common.Request.UpdateBlobRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.UpdateBlobRequest, Qualetec.DorlaBex.Service.Common.Response.UpdateBlobResponse>((c) =>
            {
                return c.UpdateBlob(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.DeleteBlobResponse DeleteBlob(Qualetec.DorlaBex.Service.Common.Request.DeleteBlobRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.DeleteBlobRequest, Qualetec.DorlaBex.Service.Common.Response.DeleteBlobResponse>((c) =>
            {
                return c.DeleteBlob(request);
            }, request);
        }
        #endregion BlobService
        #region NoteService
        /// <summary>
        /// Note operations follow the same pattern. Their calls on IDocumentServiceChannel require
        /// that channel to declare the INoteService methods too.
        /// </summary>
        public Qualetec.DorlaBex.Service.Common.Response.FindNoteResponse FindNote(Qualetec.DorlaBex.Service.Common.Request.FindNoteRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindNoteRequest, Qualetec.DorlaBex.Service.Common.Response.FindNoteResponse>((c) =>
            {
                return c.FindNote(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.FindNoteSummaryResponse FindNoteSummary(Qualetec.DorlaBex.Service.Common.Request.FindNoteSummaryRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindNoteSummaryRequest, Qualetec.DorlaBex.Service.Common.Response.FindNoteSummaryResponse>((c) =>
            {
                return c.FindNoteSummary(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.SaveNoteResponse SaveNote(Qualetec.DorlaBex.Service.Common.Request.SaveNoteRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.SaveNoteRequest, Qualetec.DorlaBex.Service.Common.Response.SaveNoteResponse>((c) =>
            {
                return c.SaveNote(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.DeleteNoteResponse DeleteNote(Qualetec.DorlaBex.Service.Common.Request.DeleteNoteRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.DeleteNoteRequest, Qualetec.DorlaBex.Service.Common.Response.DeleteNoteResponse>((c) =>
            {
                return c.DeleteNote(request);
            }, request);
        }
        #endregion NoteService
    }
}
