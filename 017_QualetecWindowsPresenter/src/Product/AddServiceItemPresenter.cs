/*
 * Drives the form for adding a service item. It works like the product add presenters: it loads
 * defaults into the view, and on save creates a new ProductItem typed Service, sends it through
 * AddProductItem, then publishes an Added change and raises Executed with its Id. The command
 * passed to the constructor is used both by the base presenter and, cast to AddCommand, here for
 * form settings and the SaveAndNew event. That event reloads defaults, and SaveData records the
 * save kind so OnSaved can set the form's next SavingType.
 */
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Service.Contracts;
using Qualetec.Observer;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.View.Product;
using System;

namespace Qualetec.Windows.Presenter.Product
{
    public class AddServiceItemPresenter : ServiceItemPresenter
    {
        /// <summary>
        /// Holds the constructor's command cast to AddCommand; used for form settings and the
        /// SaveAndNew subscription, and cleared on disposal.
        /// </summary>
        private AddCommand _command;
        /// <summary>
        /// Form SavingType captured at construction and restored by OnSaved after any save other
        /// than Save and New.
        /// </summary>
        private SavingType defaultSavingType;
        /// <summary>
        /// Starts as Save, so OnSaved restores the default unless SaveData recorded SaveAndNew.
        /// </summary>
        private NotifyType _saveType = NotifyType.Save;

        public AddServiceItemPresenter(Windows.Commands.Command command, ProductCommandInfo cmdInfo)
            : base(command, cmdInfo)
        {
            // The command must be an AddCommand: with as, any other type gives null, and the next
            // line then throws NullReferenceException.
            _command = command as AddCommand;
            defaultSavingType = _command.FormBuilder.FormInformation.SavingType;
        }

        #region IPresenter Implementation

        /// <summary>
        /// Occurs when [execute completed].
        /// </summary>
        public override event ExecuteItemHandler Executed;

        /// <summary>
        /// Prepare the presenter
        /// </summary>
        public override void PreparePresenter()
        {
            // Subscribing first means SaveAndNew raised after preparation reaches InitializeData
            // here.
            AddEventHandlers();
            base.PreparePresenter();
        }

        /// <summary>
        /// Initialize data for the view
        /// </summary>
        protected override void InitializeData()
        {
            // Binding is suspended while base data, defaults and InitializeProduct are applied;
            // focus goes to the service item control after binding resumes.
            View.BeginDataBinding();
            base.InitializeData();
            InitializeDefaultValues();
            InitializeProduct();
            View.EndDataBinding();

            View.ServiceItemControl.InitialFocus();
        }

        /// <summary>
        /// Process the data that will be saved
        /// </summary>
        protected override void ProcessDataTobeSaved()
        {
            // A newly created ProductItem replaces Product before the base step, so the save makes
            // a new record; its type is set to Service here.
            Product = ProductItem.CreateNew();
            Product.ProductType = (int)TordeMex.ProductType.Service;
            base.ProcessDataTobeSaved();
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        protected override bool Execute()
        {
            IProductItemService service = Agent.ProductService;
            // Service items go through the same AddProductItem call as products, with the single
            // Product wrapped in an array.
            AddProductItemResponse response = service.AddProductItem(new AddProductItemRequest
            {
                Products = new[] { Product }
            });

            // Only the failure case shows a message, using the service's own text.
            if (!response.Success)
            {
                ApplicationManager.MessageShowWarning(response.Message, "Unable to add service item");
            }

            return response.Success;
        }

        protected override bool SaveData(NotifyType notifyType)
        {
            // Stored for OnSaved, which has no parameter telling it which save was chosen.
            _saveType = notifyType;
            return base.SaveData(notifyType);
        }

        /// <summary>
        /// Called when [saved].
        /// </summary>
        protected override void OnSaved()
        {
            // Example: Save and New leaves SavingType as New for another entry; Save returns it to
            // the value read in the constructor.
            if (_saveType == NotifyType.SaveAndNew)
            {
                _command.FormBuilder.FormInformation.SavingType = SavingType.New;
            }
            else
            {
                _command.FormBuilder.FormInformation.SavingType = defaultSavingType;
            }
            base.NotifyChanged(RecordState.Added);
            // Executed is raised only when it has subscribers, after the Added notification, and
            // passes the saved item's Id.
            if (Executed != null)
            {
                Executed(Product.Id);
            }
        }

        protected override void SetTitle()
        {
            View.Title = string.Format("Add Service Item");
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
            // Re-runs the full data setup so the view shows fresh defaults after a Save and New.
            InitializeData();
        }

        private void InitializeDefaultValues()
        {
            // Blank service item: zero prices and discount, FIFO costing, normal retail pricing,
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
                // Detaching only on explicit disposal stops the command from reaching this
                // presenter after release.
                RemoveEventHandlers();
                _command = null;
            }
            base.Dispose(disposing);
        }
    }
}
