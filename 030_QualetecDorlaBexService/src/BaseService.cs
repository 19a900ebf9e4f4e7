/*
 * Provides the shared wrapper that the service classes route their operations through. It checks
 * the caller's session before running an operation and turns failures into a response object
 * instead of an exception.
 */
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Loader;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using System;

namespace Qualetec.DorlaBex.Service
{
    public class BaseService
    {
        /// <summary>
        /// Executes a service function after checking that the request's
        /// session is still active. Errors are returned as a failed response.
        /// </summary>
        protected TResponse Execute<TRequest, TResponse>(Func<TRequest, TResponse> function, TRequest request)
                    where TResponse : Common.Response.ResponseBase, new()
                    where TRequest : Common.Request.RequestBase
        {
            // Only a starting value: every path below either returns early or assigns result an
            // object of type TResponse, which is why the cast at the end cannot fail.
            Common.Response.ResponseBase result = new Common.Response.ResponseBase { Success = false, Message = "Evaluating" };

            try
            {
                IUserCredentialBusiness credientialBusiness = BusinessServices.UserCredentialBusiness;

                SessionActiveRequest sessionRequest = new SessionActiveRequest();
                sessionRequest.SessionId = request.SessionId;
                // This runs inside the try, so a null request or an exception from the session
                // lookup is also caught and returned as a failed response.
                SessionActiveResponse activeResult = credientialBusiness.CheckSessionActive(sessionRequest);

                if (!activeResult.IsActive)
                {
                    // Built as TResponse so the caller receives its own response type;
                    // SessionTimeout lets the client tell an expired session apart from an
                    // ordinary failure.
                    TResponse clientResult = new TResponse();
                    clientResult.Success = false;
                    clientResult.SessionTimeout = true;
                    clientResult.Message = activeResult.Message;
                    return clientResult;
                }

                result = function(request);
            }
            catch (Exception exception)
            {
                // Only the exception message is kept; the stack trace and any inner exception are
                // neither returned nor logged here.
                TResponse clientResult = new TResponse();
                clientResult.Success = false;
                clientResult.Message = exception.Message;

                result = clientResult;
            }

            return (TResponse)result;
        }
    }
}
