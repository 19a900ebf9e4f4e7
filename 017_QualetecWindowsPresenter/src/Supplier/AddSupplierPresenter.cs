/*
 * Shows the supplier form for a new record, with primary-contact editing turned off. It sends the
 * supplier to the accounts-payable service as a one-item add request and warns the user if that
 * fails. On success the supplier returned by the service replaces the local one, so its Id goes to
 * Executed listeners and a New-record change notice.
 */
using System.Linq;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Observer;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Supplier;

namespace Qualetec.Windows.Presenter.Supplier
{
    using Supplier = Qualetec.DorlaBex.Service.Common.DTO.Supplier;
  public class AddSupplierPresenter : SupplierPresenter
  {
    public AddSupplierPresenter(ISupplierView view, SupplierCommandInfo commandInfo)
      : base(view, commandInfo)
    {
      
    }


    public override event ExecuteItemHandler Executed;

    public override void PreparePresenter()
    {
      View.Supplier.AllowEditPrimaryContact = false;
      base.PreparePresenter();

    }

    protected override void InitializeData()
    {
      // Binding is bracketed around the base data load, and focus is set only after binding has
      // ended.
      View.BeginDataBinding();
      base.InitializeData();
      View.EndDataBinding();
      View.Supplier.InitialFocus();
    }

    protected override void ProcessDataTobeSaved()
    {
      // CreateNew's result replaces Supplier before the base step runs, so that step works on the
      // new instance.
      Supplier = Supplier.CreateNew();
      base.ProcessDataTobeSaved();
    }

    protected override bool Execute()
    {


      
      AddSupplierResponse response =
        Agent.AccountPayableService.AddSupplier(new AddSupplierRequest() { Suppliers = new[] { Supplier } });


      if (!response.Success)
      {
        ApplicationManager.MessageShowWarning(response.Message, "Unable to add supplier");
      }
      else
      {
        // The service's copy replaces the local supplier, so OnSaved reports the Id the service
        // assigned.
        Supplier = response.AddedSuppliers.FirstOrDefault();
      }
      return response.Success;
    }

    protected override void OnSaved()
    {
      if (Executed != null)
      {

        Executed(Supplier.Id);
      }
      NotifyChanged(RecordState.New);
    }

    protected override void SetTitle()
    {
      View.Title = "Add Supplier";
    }
  }
}
