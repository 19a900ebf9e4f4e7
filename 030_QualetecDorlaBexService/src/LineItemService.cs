/*
 * Exposes line-item lookup, editing and reordering as a per-call WCF service. Each operation is
 * session-checked by BaseService.Execute and then forwarded to LineItemBusinessService, with
 * exceptions returned as Success = false.
 */
using Qualetec.DorlaBex.Service.Contracts;
using System.ServiceModel;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service
{
    /// <summary>
    /// PerCall gives every request its own instance; no state is held here.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class LineItemService : BaseService,
          ILineItemService
    {
        public LineItemService()
        {
        }

        #region ILineItemService

        public FindLineItemResponse FindLineItem(FindLineItemRequest request)
        {
            return Execute(r => BusinessServices.LineItemBusinessService.FindLineItem(r), request);
        }

        public AddLineItemResponse AddLineItem(AddLineItemRequest request)
        {
            return Execute(r => BusinessServices.LineItemBusinessService.AddLineItem(r), request);
        }

        public UpdateLineItemResponse UpdateLineItem(UpdateLineItemRequest request)
        {
            return Execute(r => BusinessServices.LineItemBusinessService.UpdateLineItem(r), request);
        }

        public DeleteLineItemResponse DeleteLineItem(DeleteLineItemRequest request)
        {
            return Execute(r => BusinessServices.LineItemBusinessService.DeleteLineItem(r), request);
        }

        /// <summary>
        /// Reordering is forwarded as one request, so one session check covers it, and a failure
        /// returns a ChangeSequenceResponse with Success = false.
        /// </summary>
        public ChangeSequenceResponse ChangeSequence(ChangeSequenceRequest request)
        {
            return Execute(r => BusinessServices.LineItemBusinessService.ChangeSequence(r), request);
        }

        #endregion
    }
}
