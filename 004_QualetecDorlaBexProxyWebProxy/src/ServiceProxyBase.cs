/*
 * Builds a WCF channel factory for an endpoint whose URI template a subclass supplies, then runs
 * every service call through one generic wrapper. The constructor fills the template with machine
 * name, port and a scheme string, and picks the binding from the same numeric protocol code (1 and
 * 2 use WS HTTP, 3 uses net.tcp). Execute stamps the current session id onto the request, opens a
 * fresh channel per call, logs the outcome and turns exceptions into a failed response of the
 * expected type. Only session-timeout failures are thrown to the caller. The latest channel is
 * kept so AbortChannel can abort it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using Qualetec.Log;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;


namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    /// <summary>
    /// Proxy contructor needs to get the WebService Uri from configurations files.
    /// </summary>
    public abstract class ServiceProxyBase<TChannel>
        where TChannel : IClientChannel
    {
        #region Variables
        /// <summary>
        /// Copied onto each request in Execute; replacing it through SessionId affects every later
        /// call on the same proxy.
        /// </summary>
        private Guid _userSessionId;
        /// <summary>
        /// Points at the channel from the most recent Execute call and is left set after a normal
        /// close; only AbortChannel clears it.
        /// </summary>
        private TChannel _serviceChannel;
        private ChannelFactory<TChannel> _factory;
        private string _machineName;
        private int _port;
        private bool _reuseChannel = false;
        private int _protocolType;

        /// <summary>
        /// Returns WebService's Uri from configurations files
        /// </summary>
        /// <returns>WebService's Uri from configurations files</returns>
        protected abstract string GetWebServiceConfig();
        #endregion


        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userSessionId">User's session id</param>
        /// <param name="machineName">Name of the server</param>
        /// <param name="port">Port number</param>
        /// <param name="protocolType">Protocol type http(1), https(2), tcp(3)</param>
        protected ServiceProxyBase(Guid userSessionId, string machineName, int port, int protocolType)
        {
            _userSessionId = userSessionId;
            _machineName = machineName;
            _port = port;
            // Must be assigned before the factory is built, because GetBinding reads this field
            // rather than the constructor argument.
            _protocolType = protocolType;
            // The template takes the machine name as {0}, the port as {1} and the scheme as {2};
            // protocol code 2 gives "https" here and a transport-secured WSHttpBinding.
            // GetWebServiceConfig is a virtual call from the base constructor, so the override
            // runs before the subclass constructor body and must not rely on subclass fields.
            _factory = new ChannelFactory<TChannel>(GetBinding(),
                                                    new EndpointAddress(string.Format(GetWebServiceConfig(),
                                                                                      machineName,
                                                                                      port,
                                                                                      GetProtocolType(protocolType))));
        }
        #endregion

        #region Props

        /// <summary>
        /// Subclasses set this, for example through an ISession setter, to switch the session sent
        /// with subsequent requests.
        /// </summary>
        protected Guid SessionId
        {
            get { return _userSessionId; }
            set
            {
                _userSessionId = value;
            }
        }

        protected bool ReuseChannel
        {
            set { _reuseChannel = value; }
        }

        #endregion

        #region Method
        /// <summary>
        /// Close and clean the channel
        /// </summary>
        public void AbortChannel()
        {
            // Resetting to default makes a second call do nothing.
            if (_serviceChannel != null)
            {
                _serviceChannel.Abort();
                _serviceChannel = default(TChannel);
            }
        }


        /// <summary>
        /// An unknown protocol code throws NotSupportedException here, so a bad code fails the
        /// constructor before any channel exists.
        /// </summary>
        internal Binding GetBinding()
        {
            Binding binding = null;
            switch (_protocolType)
            {
                case 1:
                case 2:
                    binding = CreateWsBinding();
                    break;
                case 3:
                    binding = CreateNetTcpBinding();
                    break;
                default:
                    throw new NotSupportedException("Protocol type");
            }

            return binding;
        }

        private Binding CreateNetTcpBinding()
        {
            var netTcpBinding = new NetTcpBinding(SecurityMode.None);
            netTcpBinding.MaxReceivedMessageSize = 10485760;  // 10 mb -> You can Change it Accordingly

            var objXmlDictionaryReaderQuotas = new XmlDictionaryReaderQuotas();
            objXmlDictionaryReaderQuotas.MaxArrayLength = 1048576000; // 1 GB
            objXmlDictionaryReaderQuotas.MaxStringContentLength = 10485760; // 10MB
            netTcpBinding.ReaderQuotas = objXmlDictionaryReaderQuotas;
            // Streamed transfer is set only for TCP; the WS binding keeps its default transfer
            // mode.
            netTcpBinding.TransferMode = System.ServiceModel.TransferMode.Streamed; //supports a Continuous data stream
            return netTcpBinding;
        }

        private Binding CreateWsBinding()
        {
            // Code 2 adds transport security (HTTPS); code 1 sends plain HTTP with no security.
            var wsBinding = new WSHttpBinding(_protocolType == 2 ? SecurityMode.Transport : SecurityMode.None);
            wsBinding.MaxReceivedMessageSize = 10485760;   // 10 mb -> You can Change it Accordingly

            var objXmlDictionaryReaderQuotas = new XmlDictionaryReaderQuotas();
            objXmlDictionaryReaderQuotas.MaxArrayLength = 1048576000; // 1 GB
            objXmlDictionaryReaderQuotas.MaxStringContentLength = 10485760; // 10MB
            wsBinding.ReaderQuotas = objXmlDictionaryReaderQuotas;
            return wsBinding;
        }



        /// <summary>
        /// Must map the same codes as GetBinding so the URI scheme matches the binding, e.g. 3
        /// gives "net.tcp" with a NetTcpBinding.
        /// </summary>
        private string GetProtocolType(int protocolType)
        {
            string result;
            switch (protocolType)
            {
                case 1:
                    result = "http";
                    break;
                case 2:
                    result = "https";
                    break;
                case 3:
                    result = "net.tcp";
                    break;
                default:
                    throw new NotSupportedException("Protocol type");
            }
            return result;
        }

        /// <summary>
        /// Execute the lamda function.
        /// </summary>
        /// <typeparam name="TRequest">Type of Request</typeparam>
        /// <typeparam name="TResponse">Type of Response</typeparam>
        /// <param name="action">Action to execute</param>
        /// <param name="request">Request to pass to the action</param>
        /// <returns></returns>
        protected TResponse Execute<TRequest, TResponse>(Func<TChannel, TResponse> action, TRequest request)
            where TRequest : RequestBase
            where TResponse : ResponseBase, new()
        {
            // Starting with a blank response lets the communication-error branch set a message
            // even when the call threw before returning anything.
            TResponse response = new TResponse();
            TChannel serviceChannel = default(TChannel);
            bool isSuccess = false;
            // Mono's WCF client hands the reply to the caller's synchronisation context, which a UI thread waiting
            // for that reply never runs; the call is made without one, as .NET's synchronous calls are.
            var callerContext = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                if (request == null)
                    throw new ArgumentNullException("request");

                // The delegate's method name is used only in log lines.
                var actionName = action.Method.Name;
                // Any session id the caller put on the request is overwritten with the proxy's
                // own.
                request.SessionId = SessionId;

                // A new channel is opened for each call and recorded so AbortChannel can reach it.
                serviceChannel = _factory.CreateChannel();
                _serviceChannel = serviceChannel;
                response = action(serviceChannel);
                if (!response.Success)
                {
                    // A server-reported session timeout becomes a SessionException carrying the
                    // session id; other failures are only logged and returned as they are.
                    if (response.SessionTimeout)
                        throw new SessionException(response.Message, SessionId);
                    Logger.Log(string.Format("Service Method {0} returned error", actionName));
                    Logger.Log(response.Message);
                }
                else
                {
                    Logger.Log(string.Format("Call to service method {0} succeeded", actionName));
                }
                // Closing happens only after the reply is handled, and isSuccess then tells the
                // finally block not to abort.
                serviceChannel.Close();
                isSuccess = true;
            }
            catch (SessionException)
            {
                // Rethrown so session timeouts reach the caller instead of becoming a failed
                // response; the finally block still aborts the channel.
                throw;
            }
            catch (Exception ex)
            {
                // This test must come before the CommunicationException test because
                // ProtocolException and QuotaExceededException derive from it; these errors return
                // the full ex.ToString() text, stack trace included.
                if (ex is InvalidMessageContractException || ex is QuotaExceededException || ex is ProtocolException)
                {
                    Logger.Log(ex);
                    var serverError = new TResponse();
                    serverError.Success = false;
                    serverError.Message = ex.ToString();
                    return serverError;
                }
                else if (ex is ServerTooBusyException || ex is TimeoutException || ex is ActionNotSupportedException 
                    || ex is AddressAccessDeniedException || ex is AddressAlreadyInUseException
                    || ex is ChannelTerminatedException || ex is ServiceActivationException
                    || ex is EndpointNotFoundException || ex is CommunicationException)
                {
                    Logger.Log(ex);
                    // If the call itself threw, response is still the blank one from the start; if
                    // Close threw after a reply, the server's Success value is kept and only its
                    // Message is replaced.
                    if (response == null)
                    {
                        var deliveryError = new TResponse();
                        deliveryError.Success = false;
                        deliveryError.Message = ex.Message;
                        response = deliveryError;
                    }
                    else
                        response.Message = ex.Message;

                }
                else
                {
                    // Everything else, including the ArgumentNullException for a null request,
                    // comes back as a failed response rather than an exception.
                    Logger.Log(ex);
                    var delError = new TResponse();
                    delError.Success = false;
                    delError.Message = ex.Message;
                    return delError;
                }
            }
            finally
            {
                // Restored on every exit path, including returns and rethrows, so the caller's
                // thread gets its context back.
                System.Threading.SynchronizationContext.SetSynchronizationContext(callerContext);
                // Any path that did not reach a clean Close aborts the channel so it is not left
                // open.
                if (!isSuccess)
                {
                    if (serviceChannel != null)
                        serviceChannel.Abort();
                }
            }

            return response ?? new TResponse
                                         {
                                             Success = false,
                                         };
        }
        #endregion
    }
}
