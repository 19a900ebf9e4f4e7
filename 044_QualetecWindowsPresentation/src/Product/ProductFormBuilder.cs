/*
 * Builder of the product screens: the find form when searching or picking, else the add/edit form
 * of the command's product type (a kit component uses the line item forms).
 */
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.CommandInfos;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presentation.LineItem.Forms;
using Qualetec.Windows.Presentation.Product.Forms;

namespace Qualetec.Windows.Presentation.Product
{
    public class ProductFormBuilder : AutoFormBuilder
    {
        /// <summary>
        /// May be null; CreateForm then treats the request as a non-stock product.
        /// </summary>
        private readonly Command _command;

        public ProductFormBuilder(IFormInformation formInfo, Command command) : base(formInfo)
        {
            _command = command;
        }

        protected override QualetecForm CreateForm()
        {
            var info = FormInformation;
            // With no command, or a CommandInfo that is not a ProductCommandInfo, productInfo
            // stays null.
            var productInfo = _command == null ? null : _command.CommandInfo as ProductCommandInfo;
            // Search or Select in either FormType or FormMode is enough to choose the find form,
            // whatever the product type.
            if (info.FormType == FormType.Search || info.FormType == FormType.Select || info.FormMode == FormMode.Search || info.FormMode == FormMode.Select)
                Form = new FindProductForm();
            else
            {
                // A null productInfo counts as NonInventory, which leads to the default
                // ProductForm without a stock part.
                switch (productInfo == null ? TordeMex.ProductType.NonInventory : productInfo.ProductType)
                {
                    case TordeMex.ProductType.Inventory:
                        // Only a stock product gets the form with the quantities part.
                        Form = new ProductForm(true);
                        break;
                    case TordeMex.ProductType.Service:
                        Form = new ServiceItemForm();
                        break;
                    case TordeMex.ProductType.Kit:
                        Form = new ProductKitForm();
                        break;
                    case TordeMex.ProductType.KitChild:
                        // The cast gives the conditional operator a common type. Add mode opens
                        // AddLineItemForm; any other mode opens LineItemForm.
                        Form = info.FormMode == FormMode.Add ? (QualetecForm)new AddLineItemForm() : new LineItemForm();
                        break;
                    default:
                        // Covers NonInventory and any product type not listed above.
                        Form = new ProductForm();
                        break;
                }
            }
            return Form;
        }
    }
}
