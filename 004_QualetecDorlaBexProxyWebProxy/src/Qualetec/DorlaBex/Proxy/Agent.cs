/*
 * Gives the rest of the program one static access point to the remote service proxies and a cached
 * list of countries. Each service property builds its proxy on first read from four shared static
 * fields: the session id, machine name, port and protocol type. SetServiceDetails and
 * SetUserSessionId fill those fields, so they should run before the first property read.
 * AbortServices aborts and drops every proxy built so far, and the next read then rebuilds it from
 * the current fields. The country list is built once from the .NET culture data and is never
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using Qualetec.DorlaBex.Proxy.WebProxy;
using Qualetec.DorlaBex.Service.Contracts;

namespace Qualetec.DorlaBex.Proxy
{
  public class Agent
  {
    #region Fields

    /// <summary>
    /// Holds Guid.Empty until SetUserSessionId runs. It is passed to each proxy when the proxy is
    /// built, and SetUserSessionId also pushes it into proxies that already exist.
    /// </summary>
    private static Guid _userSessionId;
    /// <summary>
    /// Read only when a proxy is built, so a later change reaches proxies that already exist only
    /// after AbortServices clears them.
    /// </summary>
    private static string _machineName;
    private static int _port;
    private static int _protocolType;

    /// <summary>
    /// A null field means the next read of the matching property builds a new proxy from the
    /// current session and connection fields.
    /// </summary>
    private static CompanyServiceProxy _companyService;
    private static PreferenceServiceProxy _preferenceService;
    private static AccountReceivableServiceProxy _accountReceivableService;
    private static AccountPayableServiceProxy _accountPayableService;
    private static SecurityServiceProxy _securityService;
    /// <summary>
    /// Built on first read of Countries and kept for the life of the process, since AbortServices
    /// leaves it alone.
    /// </summary>
    private static IList<RegionInfo> _countries;
    private static DocumentServiceProxy _documentService;
    private static ProductItemServiceProxy _productService;
    private static LineItemServiceProxy _lineItemService;
    private static ReportServiceProxy _reportService;

    #endregion

    #region Properties

    public static Guid SessionId
    {
      get { return _userSessionId; }
    }

    /// <summary>
    /// Every service property follows this pattern: build the proxy on first access, then return
    /// the same cached instance on later reads.
    /// </summary>
    public static ISecurityService SecurityService
    {
      get
      {
        if (_securityService == null)
        {
          _securityService = new SecurityServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _securityService;
      }
    }

    public static ICompanyService CompanyService
    {
      get
      {
        if (_companyService == null)
        {
          _companyService = new CompanyServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _companyService;
      }
    }

    public static IPreferenceService PreferenceService
    {
      get
      {
        if (_preferenceService == null)
        {
          _preferenceService = new PreferenceServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _preferenceService;
      }
    }

    public static IAccountReceivableService AccountReceivableService
    {
      get
      {
        if (_accountReceivableService == null)
        {
          _accountReceivableService = new AccountReceivableServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _accountReceivableService;
      }
    }

    public static IAccountPayableService AccountPayableService
    {
      get
      {
        if (_accountPayableService == null)
        {
          _accountPayableService = new AccountPayableServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _accountPayableService;
      }
    }


    public static IList<RegionInfo> Countries
    {
      get
      {
        if (_countries == null)
        {
          _countries = PopulateCountries();
        }

        return _countries;
      }
    }

    public static IDocumentService DocumentService
    {
      get
      {
        if (_documentService == null)
        {
          _documentService = new DocumentServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _documentService;
      }
    }

    public static IProductItemService ProductService
    {
      get
      {
        if (_productService == null)
        {
          _productService = new ProductItemServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _productService;
      }
    }

    public static ILineItemService LineItemService
    {
      get
      {
        if (_lineItemService == null)
        {
          _lineItemService = new LineItemServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }

        return _lineItemService;
      }
    }

    public static IReportService ReportService
    {
      get
      {
        if (_reportService == null)
        {
          _reportService = new ReportServiceProxy(_userSessionId, _machineName, _port, _protocolType);
        }
        return _reportService;
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Stores the id before updating proxies, so proxies built later also get it. Proxies that were
    /// never built are still null and are skipped.
    /// </summary>
    public static void SetUserSessionId(Guid userSessionId)
    {
      _userSessionId = userSessionId;
      SetUserSessionId(_securityService);
      SetUserSessionId(_companyService);
      SetUserSessionId(_preferenceService);
      SetUserSessionId(_accountReceivableService);
      SetUserSessionId(_accountPayableService);
      SetUserSessionId(_documentService);
      SetUserSessionId(_productService);
      SetUserSessionId(_lineItemService);
      SetUserSessionId(_reportService);
    }

    /// <summary>
    /// Only stores the values and rebuilds nothing, so call it before any service is first used, or
    /// follow it with AbortServices.
    /// </summary>
    public static void SetServiceDetails(string machineName, int port, int protocolType)
    {
      _machineName = machineName;
      _port = port;
      _protocolType = protocolType;
    }

    /// <summary>
    /// Each field is set to null after its channel is aborted, so the next property read builds a
    /// new proxy, for example after a channel fault or after new service details are set.
    /// </summary>
    public static void AbortServices()
    {
      AbortServices(_companyService);
      AbortServices(_accountPayableService);
      AbortServices(_accountReceivableService);
      AbortServices(_documentService);
      AbortServices(_lineItemService);
      AbortServices(_preferenceService);
      AbortServices(_productService);
      AbortServices(_securityService);
      AbortServices(_reportService);

      _companyService = null;
      _accountPayableService = null;
      _accountReceivableService = null;
      _documentService = null;
      _lineItemService = null;
      _preferenceService = null;
      _productService = null;
      _securityService = null;
      _reportService = null;
    }

    /// <summary>
    ///   This method was created in order to handle the exception that
    /// was thrown when an instance of the proxy has a problem accessing the
    /// web service.  When an exception is thrown, the instance now has a faulted state
    /// and must be closed.  In addition to closing the instance, Abort() must also be called.
    /// Without Abort(), the instance would be still transitioning to the faulted state and therefore
    /// be considered unusable.
    /// </summary>
    private static void AbortServices<TChannel>(ServiceProxyBase<TChannel> service) where TChannel : IClientChannel
    {
      // Null means the proxy was never built or was already dropped, so there is no channel to
      // abort.
      if (service != null)
      {
        service.AbortChannel();
      }
    }

    /// <summary>
    /// Every proxy type is passed here as ISession, so this one helper updates all nine proxy
    /// fields.
    /// </summary>
    private static void SetUserSessionId(ISession service)
    {
      if (service != null)
      {
        service.UserSessionId = _userSessionId;
      }
    }

    /// <summary>
    /// Populates countries from the .NET CultureInfo and RegionInfo classes
    /// </summary>
    private static IList<RegionInfo> PopulateCountries()
    {
      var countries = new List<RegionInfo>();

      // Cultures are sorted by name so the alphabetically first culture decides which RegionInfo
      // is kept for a region. For example, en-US sorts before es-US, so the United States entry
      // comes from en-US.
      CultureInfo.GetCultures(CultureTypes.SpecificCultures).OrderBy(c => c.Name)
      .ToList().ForEach(c =>
      {
        var regInfo = new RegionInfo(c.Name);
        // GeoId is what identifies the region here, so a region named by several cultures appears
        // only once.
        if (!countries.Any(r => r.GeoId == regInfo.GeoId))
        {
          countries.Add(regInfo);
        }
      });

      // The final order follows DisplayName, not the culture-name order used to drop duplicates.
      return countries.OrderBy(r => r.DisplayName).ToList();
    }
    #endregion
  }
}
