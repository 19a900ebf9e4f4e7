/*
 * Forwards line-item operations (find, add, update, delete and change of sequence) to an
 * ILineItemServiceChannel through the inherited Execute helper. Each method wraps a call to the
 * channel's same-named operation in a lambda and hands it to Execute together with the request.
 * Construction arguments go straight to ServiceProxyBase, GetWebServiceConfig selects the
 * line-item configuration entry, and UserSessionId lets the session be reassigned later.
 */
using Qualetec.DorlaBex.Service.Common;
using System;
namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    public class LineItemServiceProxy : ServiceProxyBase<ILineItemServiceChannel>, Qualetec.DorlaBex.Service.Contracts.ILineItemService, ISession
    {
        /// <summary>
        /// Arguments are forwarded unchanged to ServiceProxyBase; this class adds no checks of its
        /// own.
        /// </summary>
        public LineItemServiceProxy(Guid sessionId, string machineName, int port, int protocolType) : 
            base(sessionId, machineName, port, protocolType)
        {
        }
        /// <summary>
        /// Write-only property for ISession; it overwrites the inherited SessionId on this
        /// instance.
        /// </summary>
        public Guid UserSessionId
        {
            set { SessionId = value; }
        }
        protected override string GetWebServiceConfig()
        {
            return WebServiceConfiguration.LineItem_WebService_Uri;
        }
        public Qualetec.DorlaBex.Service.Common.Response.FindLineItemResponse FindLineItem(Qualetec.DorlaBex.Service.Common.Request.FindLineItemRequest request)
        {
            // The request is captured by the lambda and also passed separately to Execute; the
            // channel's response comes back untouched.
            return Execute<Qualetec.DorlaBex.Service.Common.Request.FindLineItemRequest, Qualetec.DorlaBex.Service.Common.Response.FindLineItemResponse>((c) =>
            {
                return c.FindLineItem(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.AddLineItemResponse AddLineItem(Qualetec.DorlaBex.Service.Common.Request.AddLineItemRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.AddLineItemRequest, Qualetec.DorlaBex.Service.Common.Response.AddLineItemResponse>((c) =>
            {
                return c.AddLineItem(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.UpdateLineItemResponse UpdateLineItem(Qualetec.DorlaBex.Service.Common.Request.UpdateLineItemRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.UpdateLineItemRequest, Qualetec.DorlaBex.Service.Common.Response.UpdateLineItemResponse>((c) =>
            {
                return c.UpdateLineItem(request);
            }, request);
        }
        public Qualetec.DorlaBex.Service.Common.Response.DeleteLineItemResponse DeleteLineItem(Qualetec.DorlaBex.Service.Common.Request.DeleteLineItemRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.DeleteLineItemRequest, Qualetec.DorlaBex.Service.Common.Response.DeleteLineItemResponse>((c) =>
            {
                return c.DeleteLineItem(request);
            }, request);
        }
        /// <summary>
        /// ChangeSequence wraps its call exactly like the other operations; any rules about
        /// sequence values are left to the service.
        /// </summary>
        public Qualetec.DorlaBex.Service.Common.Response.ChangeSequenceResponse ChangeSequence(Qualetec.DorlaBex.Service.Common.Request.ChangeSequenceRequest request)
        {
            return Execute<Qualetec.DorlaBex.Service.Common.Request.ChangeSequenceRequest, Qualetec.DorlaBex.Service.Common.Response.ChangeSequenceResponse>((c) =>
            {
                return c.ChangeSequence(request);
            }, request);
        }
    }
}
