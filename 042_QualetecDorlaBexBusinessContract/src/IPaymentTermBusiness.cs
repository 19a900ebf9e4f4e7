/*
 * Declares payment-term operations: find, add, update and delete, each taking one request and
 * returning its response; the delete member, DeletePayment, takes a DeletePaymentTermRequest.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IPaymentTermBusiness
    {
        FindPaymentTermResponse FindPaymentTerm(FindPaymentTermRequest request);
        AddPaymentTermResponse AddPaymentTerm(AddPaymentTermRequest request);
        UpdatePaymentTermResponse UpdatePaymentTerm(UpdatePaymentTermRequest request);
        DeletePaymentTermResponse DeletePayment(DeletePaymentTermRequest request);
    }
}
