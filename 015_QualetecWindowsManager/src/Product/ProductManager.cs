/*
 * Handles product commands over AutoManager, with a step that asks the user for a product type and
 * a choice of presenter per type. Execute first runs IsContinue. For a plain AddCommand with no
 * info, IsContinue attaches a fresh ProductCommandInfo and may ask for a product type in a dialog,
 * cancelling the command if the dialog is not accepted. The add and edit factories then switch on
 * the info's ProductType to pick one of five presenters.
 */
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager.Contracts;
using Qualetec.Windows.Presentation.Product;
using Qualetec.Windows.Presentation.Product.Forms;
using Qualetec.Windows.Presenter;
using Qualetec.Windows.Presenter.LineItem;
using Qualetec.Windows.Presenter.Product;
using Qualetec.Windows.View.LineItem;
using Qualetec.Windows.View.Product;
using System;

namespace Qualetec.Windows.Manager.Product
{
    public class ProductManager : AutoManager, IProductManager
    {
        public ProductManager()
            : base(new ProductFormHolder())
        {
        }

        public override void Execute(Command command)
        {
            // When IsContinue returns false, the user has declined the type dialog, and the base
            // execution is skipped entirely.
            if (IsContinue(command))
            {
                base.Execute(command);
            }
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            // Unlike most managers here, the builder also gets the command, and with it any
            // ProductCommandInfo that IsContinue attached.
            return new ProductFormBuilder(formInfo, command);
        }

        public override IPresenter CreateAddPresenter(Command command)
        {
            return CreateAddPresenter(command, null);
        }

        public override IPresenter CreateAddPresenter(Command command, ICommandInfo commandInfo)
        {
            // The info must be a ProductCommandInfo, because the switch reads ProductType from the
            // cast result.
            var productCI = (commandInfo as ProductCommandInfo);
            IPresenter presenter = null;
            // The presenters take different inputs: inventory and non-inventory get the command
            // cast to AddCommand, service gets the raw command, and kit and kit child get the
            // built form cast to their views.
            switch (productCI.ProductType)
            {
                case TordeMex.ProductType.Inventory:
                    presenter = new AddProductInventoryPresenter(command as Common.Commands.AddCommand, productCI);
                    break;
                case TordeMex.ProductType.Kit:
                    presenter = new AddProductKitPresenter(command.FormBuilder.Form as IProductKitView, productCI);
                    break;
                case TordeMex.ProductType.NonInventory:
                    presenter = new AddProductPresenter(command as Common.Commands.AddCommand, productCI);
                    break;
                case TordeMex.ProductType.Service:
                    presenter = new AddServiceItemPresenter(command, productCI);
                    break;
                case TordeMex.ProductType.KitChild:
                    // A kit child is added through the line item add view rather than through a
                    // product view.
                    presenter = new AddProductKitChildPresenter(command.FormBuilder.Form as IAddLineItemView, productCI);
                    break;

                // Any ProductType outside these five cases throws NotImplementedException with an
                // empty message.
                default:
                    throw new NotImplementedException("");
            }

            

            return presenter;
        }

        public override IPresenter CreateEditPresenter(Command command)
        {
            return CreateEditPresenter(command, null);
        }

        public override IPresenter CreateEditPresenter(Command command, ICommandInfo commandInfo)
        {
            var productCI = (commandInfo as ProductCommandInfo);
            IPresenter presenter = null;

            // This mirrors the add switch, except that inventory and non-inventory both use
            // IProductView and kit children use the line item edit view.
            switch (productCI.ProductType)
            {
                case TordeMex.ProductType.Inventory:
                    presenter = new EditProductInventoryPresenter(command.FormBuilder.Form as IProductView, productCI);
                    break;
                case TordeMex.ProductType.Kit:
                    presenter = new EditProductKitPresenter(command.FormBuilder.Form as IProductKitView, productCI);
                    break;
                case TordeMex.ProductType.NonInventory:
                    presenter = new EditProductPresenter(command.FormBuilder.Form as IProductView, productCI);
                    break;
                case TordeMex.ProductType.Service:
                    presenter = new EditServiceItemPresenter(command, productCI);
                    break;
                case TordeMex.ProductType.KitChild:
                    presenter = new EditProductKitChildPresenter(command.FormBuilder.Form as ILineItemView, productCI);
                    break;

                default:
                    throw new NotImplementedException("");
            }

            

            return presenter;
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            // Search is the same for every product type and does not read ProductType.
            return new FindProductPresenter(command.FormBuilder.Form as IFindProductView, commandInfo as ProductCommandInfo);
        }

        /// <summary>
        /// Runs before the base execution, and may both set command.CommandInfo and cancel the
        /// command.
        /// </summary>
        bool IsContinue(Command command)
        {
            bool returnValue = true;

            // This is an exact type comparison, so subclasses of AddCommand never reach the
            // prompt.
            if (command.GetType() == typeof(Common.Commands.AddCommand))
            {
                // An info supplied by the caller is kept as it is, and no dialog appears.
                if (command.CommandInfo == null)
                {
                    ProductCommandInfo commandInfo = null;


                    commandInfo = new Common.CommandInfos.ProductCommandInfo();

                    // The check reads the type of the newly created info, so its outcome depends
                    // on the default ProductType that ProductCommandInfo sets.
                    if (commandInfo.ProductType != TordeMex.ProductType.KitChild)
                    {

                        // The dialog allows inventory items only when the license type is 2 or 0.
                        // The using block disposes the form once the dialog has closed.
                        using (frmProductType form = new frmProductType()
                        {
                            AllowInventoryItem = ApplicationSession.License.LicenseType == 2 || ApplicationSession.License.LicenseType == 0
                        })
                        {
                            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                commandInfo.ProductType = form.ProductType;
                            }
                            else
                            {
                                // Any dialog result other than OK cancels the command; the info is
                                // still attached below with its default type.
                                returnValue = false;
                            }
                        }
                    }
                    // This runs on both dialog outcomes, so the command always leaves this branch
                    // with an info attached.
                    command.CommandInfo = commandInfo;
                }
            }

            return returnValue;
        }
    }
}
