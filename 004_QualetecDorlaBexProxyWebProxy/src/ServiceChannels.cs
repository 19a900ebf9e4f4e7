/*
 * Pairs each service contract with WCF's IClientChannel, so one reference can both call the
 * service operations and open, close or abort the channel, and read its state. None of these
 * interfaces declares members of its own. A ChannelFactory typed on one of them can hand out such
 * a combined proxy.
 */
using System.ServiceModel;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Proxy.WebProxy
{
    // The channels the proxies open: each service contract together with IClientChannel.
    public interface IAccountPayableServiceChannel : IAccountPayableService, IClientChannel { }

    public interface IAccountReceivableServiceChannel : IAccountReceivableService, IClientChannel { }

    public interface ICompanyServiceChannel : ICompanyService, IClientChannel { }

    public interface IDocumentServiceChannel : IDocumentService, IClientChannel { }

    public interface ILineItemServiceChannel : ILineItemService, IClientChannel { }

    public interface IPreferenceServiceChannel : IPreferenceService, IClientChannel { }

    public interface IProductItemServiceChannel : IProductItemService, IClientChannel { }

    public interface IReportChannel : IReportService, IClientChannel { }

    public interface ISecurityChannel : ISecurityService, IClientChannel { }
}
