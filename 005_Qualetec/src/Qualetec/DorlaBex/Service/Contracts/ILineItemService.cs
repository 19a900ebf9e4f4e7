/*
 * Declares five request-reply WCF operations on line items, each with its own request and response
 * message types.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface ILineItemService
    {
        [OperationContract]
        FindLineItemResponse FindLineItem(FindLineItemRequest request);

        [OperationContract]
        AddLineItemResponse AddLineItem(AddLineItemRequest request);

        [OperationContract]
        UpdateLineItemResponse UpdateLineItem(UpdateLineItemRequest request);

        [OperationContract]
        DeleteLineItemResponse DeleteLineItem(DeleteLineItemRequest request);

        /// <summary>
        /// ChangeSequence takes its own ChangeSequenceRequest, so it is called separately from
        /// UpdateLineItem.
        /// </summary>
        [OperationContract]
        ChangeSequenceResponse ChangeSequence(ChangeSequenceRequest request);
    }
}
