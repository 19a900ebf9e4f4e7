/*
 * Edits an existing supplier. It loads the supplier, binds it and its finance summary to the view,
 * and saves changes through a one-item update request. While the screen is open it listens for
 * invoice and payment change events. When any changed record belongs to this supplier, it reloads
 * the finance summary. Dispose removes those subscriptions. After a save, the title is refreshed,
 * Executed receives the supplier Id and a Modify change notice is sent.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Observer.EventArgs;
using Qualetec.Observer.EventNotification;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presenter.Supplier
{
    using SupplierInvoice = Qualetec.DorlaBex.Service.Common.DTO.SupplierInvoice;
  public class EditSupplierPresenter : SupplierPresenter
  {
    #region Members
    /// <summary>
    /// These tokens are kept so that RemoveEventHandlers can unsubscribe exactly the subscriptions
    /// made in AddEventHandlers.
    /// </summary>
    private SubscriptionToken _invoiceToken;
    private SubscriptionToken _paymentToken;
    #endregion Members

    public EditSupplierPresenter(ISupplierView view, SupplierCommandInfo commandInfo)
      : base(view, commandInfo)
    {
      
    }

    public override event ExecuteItemHandler Executed;

    public override void PreparePresenter()
    {
      View.Supplier.AllowEditPrimaryContact = true;
      AddEventHandlers();
      base.PreparePresenter(); 

    }


    protected override void InitializeData()
    {
      // Supplier must be set before binding, because InitializeSupplier, the finance summary and
      // SetTitle all read it.
      Supplier = GetSupplier();

      try
      {
        View.BeginDataBinding();
        base.InitializeData();
        InitializeSupplier();
        InitializeSupplierFinanceSummary();
        SetTitle();
      }
      finally
      {
        // The finally block ends binding even if loading throws, so the view is never left in
        // binding mode.
        View.EndDataBinding();
      }
    }

    protected override bool Execute()
    {




      UpdateSupplierResponse response =
        Agent.AccountPayableService.UpdateSupplier(new UpdateSupplierRequest() { Suppliers = new[] { Supplier } });


      if (!response.Success)
      {
        ApplicationManager.MessageShowWarning(response.Message, "Unable to update Supplier");
      }
      return response.Success;
    }

    protected override void OnSaved()
    {
      // The title shows the company name and code, so it is rebuilt in case the save changed
      // either.
      SetTitle();

      if(Executed!=null)
      {
        
        Executed(Supplier.Id);
      }
      NotifyChanged(RecordState.Modify);
    }

    protected override void SetTitle()
    {
      View.Title = string.Format("Edit Supplier -- {0} ({1})", Supplier.CompanyName,Supplier.SupplierCode);
    }

    private void AddEventHandlers()
    {
      _invoiceToken = ObserverHelper.GetEvent<RecordChangedEvent<SupplierInvoice>>().Subscribe(OnInvoiceChanged);
      _paymentToken = ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Subscribe(OnReceivePayment);

    }

    private void RemoveEventHandlers()
    {
      ObserverHelper.GetEvent<RecordChangedEvent<SupplierInvoice>>().Unsubscribe(_invoiceToken);
      ObserverHelper.GetEvent<RecordChangedEvent<Payment>>().Unsubscribe(_paymentToken);
    }

    private void OnInvoiceChanged(RecordChangedEventArgs<SupplierInvoice> args)
    {
      // Invoices are matched to this supplier by SupplierId.
      if (args.Records.Any(i => i.SupplierId == Supplier.Id))
      {
        InitializeSupplierFinanceSummary();
      }
    }

    private void OnReceivePayment(RecordChangedEventArgs<Payment> args)
    {
      // Payments are matched by EntityId rather than a supplier-specific field.
      if (args.Records.Any(p => p.EntityId == Supplier.Id))
      {
        InitializeSupplierFinanceSummary();
      }

    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Unsubscribing here stops the shared event source from calling back into this presenter
        // after disposal.
        RemoveEventHandlers();
        _invoiceToken = null;
        _paymentToken = null;
      }
      base.Dispose(disposing);
    }
  }
}
