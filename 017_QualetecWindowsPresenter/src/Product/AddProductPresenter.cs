/*
 * Drives the form for adding a non-inventory product. It loads default values into the view, and
 * on save builds a new ProductItem typed NonInventory, sends it to AddProductItem, then publishes
 * an Added change and raises Executed with the new Id. The add command's SaveAndNew event is
 * subscribed in PreparePresenter and unsubscribed in Dispose, and it re-runs InitializeData so the
 * same presenter serves the next entry. SaveData records the save kind so OnSaved can decide
 * whether the form's SavingType becomes New or returns to the value captured at construction.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Windows.Args;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;
using System;

namespace Qualetec.Windows.Presenter.Product
{
    /// <summary>
    /// Presenter for adding a product.
    /// </summary>
    public class AddProductPresenter : ProductPresenter
    {
        /// <summary>
        /// Held for its FormBuilder settings and its SaveAndNew event; set to null on disposal.
        /// </summary>
        private AddCommand _command;
        /// <summary>
        /// SavingType read from the form when the presenter is created, restored by OnSaved after a
        /// plain Save.
        /// </summary>
        private SavingType defaultSavingType;
        /// <summary>
        /// Defaults to Save, so if SaveData has not recorded SaveAndNew, OnSaved puts back
        /// defaultSavingType.
        /// </summary>
        private NotifyType _saveType = NotifyType.Save;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddProductPresenter"/> class.
        /// </summary>
        /// <param name="command">The command.</param>
        public AddProductPresenter(AddCommand command, ProductCommandInfo commandInfo) :
            base(command.FormBuilder.Form as IProductView, commandInfo)
        {
            _command = command;
            defaultSavingType = _command.FormBuilder.FormInformation.SavingType;
        }

        #region IPresenter Implementation

        /// <summary>
        /// Occurs when [execute completed].
        /// </summary>
        public override event ExecuteItemHandler Executed;

        public override event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        /// <summary>
        /// Prepare the presenter
        /// </summary>
        public override void PreparePresenter()
        {
            // The handler is attached before base preparation, so a SaveAndNew at any later point
            // reaches this presenter.
            AddEventHandlers();
            base.PreparePresenter();
        }

        /// <summary>
        /// Initialize data for the view
        /// </summary>
        protected override void InitializeData()
        {
            // Binding is paused while the base data, defaults and InitializeProduct are applied
            // together, and focus moves to the product control only after binding resumes.
            View.BeginDataBinding();
            base.InitializeData();
            InitializeDefaultValues();
            InitializeProduct();
            View.EndDataBinding();
            
            View.ProductControl.InitialFocus();
        }

        /// <summary>
        /// Process the data that will be saved
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            // Product is swapped for a newly created item before the base step, so the save works
            // on a fresh record rather than the one that held the defaults. The NonInventory type
            // is set here, after creation.
            Product = ProductItem.CreateNew();
            Product.ProductType = (int)TordeMex.ProductType.NonInventory;

            base.ProcessDataTobeSaved();
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        protected override bool Execute()
        {
            IProductItemService service = Agent.ProductService;
            // The request wraps the single current Product in an array.
            AddProductItemResponse response = service.AddProductItem(new AddProductItemRequest
            {
                Products = new[] { Product }
            });

            // A failed response shows the service message as a warning; the boolean result is
            // returned either way.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add product");
            }

            return response.Success;
        }

        protected override bool SaveData(NotifyType notifyType)
        {
            // OnSaved takes no arguments, so the notify type is stored here for it to read.
            _saveType = notifyType;
            return base.SaveData(notifyType);
        }
        /// <summary>
        /// Called when [saved].
        /// </summary>
        protected override void OnSaved()
        {
            // Example: after Save and New, SavingType is set to New so the form is set for another
            // entry; after Save, the original setting from the constructor comes back.
            if (_saveType == NotifyType.SaveAndNew)
            {
                _command.FormBuilder.FormInformation.SavingType = SavingType.New;
            }
            else
            {
                _command.FormBuilder.FormInformation.SavingType = defaultSavingType;
            }
            // The Added notification is published before Executed fires, and Executed carries the
            // Id of the saved Product.
            base.NotifyChanged(RecordState.Added);
            if (Executed != null)
            {
                Executed(Product.Id);
            }
        }

        protected override void SetTitle()
        {
            // The product type name from GetProductType is placed into the title text.
            View.Title = string.Format("Add {0} Product", GetProductType());
        }

        #endregion

        #region Helper methods
        private void AddEventHandlers()
        {
            _command.SaveAndNew += new EventHandler(_command_SaveAndNew);
        }

        private void RemoveEventHandlers()
        {
            _command.SaveAndNew -= new EventHandler(_command_SaveAndNew);
        }

        void _command_SaveAndNew(object sender, EventArgs e)
        {
            // Resets the view to defaults after Save and New without building a new presenter.
            InitializeData();
        }

        private void InitializeDefaultValues()
        {
            // Blank-entry defaults: zero prices and discount, FIFO costing, normal retail pricing,
            // GST-included tax, no category or supplier, and the literal "<<Generated>>" as the
            // code.
            Product = new ProductItem
            {
                ProductCode = "<<Generated>>",
                CategoryId = null,
                CostingType = (int)TordeMex.CostingType.FIFO,
                DefaultSupplierId = null,
                Discount = 0m,
                PartNumber = "",
                PriceTypeId = (int)TordeMex.PriceType.NormalRetail,
                PricingTypePercentage = 0,
                ProductDescription = "",
                ProductWebsite = "",
                TaxType = (int)TordeMex.LineItemTaxType.GstIncluded,
                UnitCost = 0m,
                UnitSell = 0m
            };
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing on disposal stops the command from calling back into a released
                // presenter.
                RemoveEventHandlers();
                _command = null;
            }
            base.Dispose(disposing);
        }
    }
}
