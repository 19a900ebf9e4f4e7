/*
 * Declares the account business contract: find, add, update and delete operations, each taking one
 * request object and returning its own matching response type.
 */
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;

namespace Qualetec.DorlaBex.Business.Contract
{
    public interface IAccountBusiness
    {
        FindAccountResponse FindAccount(FindAccountRequest request);
        AddAccountResponse AddAccount(AddAccountRequest request);
        UpdateAccountResponse UpdateAccount(UpdateAccountRequest request);
        DeleteAccountResponse DeleteAccount(DeleteAccountRequest request);
    }
}
