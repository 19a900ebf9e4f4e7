/*
 * Declares six request-reply WCF operations, which IAccountPayableService inherits.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Service.Contracts
{
    [ServiceContract]
    public interface IPartsTraderService
    {
        [OperationContract]
        CreatePartsTraderJobResponse CreatePartsTraderJob(CreatePartsTraderJobRequest request);

        [OperationContract]
        FindPartsTraderJobResponse FindPartsTraderJob(FindPartsTraderJobRequest request);

        /// <summary>
        /// Exposed to clients as SynchronizeData, the method name, although its message types are
        /// SynchronizePartsTraderDataRequest and SynchronizePartsTraderDataResponse.
        /// </summary>
        [OperationContract]
        SynchronizePartsTraderDataResponse SynchronizeData(SynchronizePartsTraderDataRequest request);

        [OperationContract]
        FindPartsTraderOrderResponse FindPartsTraderOrder(FindPartsTraderOrderRequest request);

        /// <summary>
        /// This operation is declared here rather than in IPurchaseOrderService, though
        /// IAccountPayableService merges both contracts.
        /// </summary>
        [OperationContract]
        SaveAsQualetecPurchaseOrderResponse SaveAsQualetecPurchaseOrder(SaveAsQualetecPurchaseOrderRequest request);

        [OperationContract]
        ConfirmPartsTraderJobResponse ConfirmPartsTraderJob(ConfirmPartsTraderJobRequest request);
    }
}
