/*
 * Adds a kit product: the kit's item list is locked against edits and deletions, a fresh product
 * is built on save and sent to the product service, and on success Executed gets the new id and an
 * added record is announced.
 */
namespace Qualetec.Windows.Presenter.Product
{
    using Interfaces;
    using Common.CommandInfos;
    using DorlaBex.Proxy;
    using DorlaBex.Service.Common.DTO;
    using DorlaBex.Service.Common.Request;
    using DorlaBex.Service.Common.Response;
    using DorlaBex.Service.Contracts;
    using View.Product;

    public class AddProductKitPresenter : ProductKitPresenter
    {
        public AddProductKitPresenter(IProductKitView view, ProductCommandInfo commandInfo)
            : base(view, commandInfo)
        {
        }

        public override event ExecuteItemHandler Executed;

        public override void PreparePresenter()
        {
            // Both flags are set before the base preparation runs.
            View.KitsetChild.AllowEdit = false;
            View.KitsetChild.AllowDelete = false;
            base.PreparePresenter();
        }

        protected override void InitializeData()
        {
            // Base initialization runs inside the data-binding bracket, and focus moves only after
            // binding ends.
            View.BeginDataBinding();
            base.InitializeData();
            View.EndDataBinding();
            View.ProductKitControl.InitialFocus();
        }

        protected override void ProcessDataTobeSaved()
        {
            // Each save starts from a new item with type code 3, before the base step runs.
            Product = ProductItem.CreateNew();
            Product.ProductType = 3;
            base.ProcessDataTobeSaved();
        }

        protected override bool Execute()
        {
            IProductItemService service = Agent.ProductService;
            var request = new AddProductItemRequest { Products = new[] { Product } };
            AddProductItemResponse response = service.AddProductItem(request);
            // A failed save shows the service message as a warning and returns false.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add product");
            }

            return response.Success;
        }

        protected override void OnSaved()
        {
            // Executed is null when nothing subscribed.
            if (Executed != null)
            {
                Executed(Product.Id);
            }

            NotifyChanged(Observer.RecordState.Added);
        }

        protected override void SetTitle()
        {
            View.Title = "Add Kit Product";
        }
    }
}
