/*
 * Declares five request-in, response-out operations: creating and confirming a job, finding an
 * order, synchronizing data, and saving as a purchase order; none takes a unit of work.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IPartsTraderBusiness
    {
        CreatePartsTraderJobResponse CreatePartsTraderJob(CreatePartsTraderJobRequest request);
        FindPartsTraderOrderResponse FindPartsTraderOrder(FindPartsTraderOrderRequest request);
        SynchronizePartsTraderDataResponse SynchronizeData(SynchronizePartsTraderDataRequest request);
        SaveAsQualetecPurchaseOrderResponse SaveAsQualetecPurchaseOrder(SaveAsQualetecPurchaseOrderRequest request);
        ConfirmPartsTraderJobResponse ConfirmPartsTraderJob(ConfirmPartsTraderJobRequest request);
    }
}
