/*
 * Add/edit service item.
 */
using Qualetec.Windows.Common.Attributes;
using Qualetec.Windows.Presentation.Common;
using Qualetec.Windows.Presentation.Product.Controls;
using Qualetec.Windows.View.Product;

namespace Qualetec.Windows.Presentation.Product.Forms
{
    /// <summary>
    /// ProductFormBuilder creates this form for the Service product type. Its single part holds all
    /// the fields, with no stock or items part.
    /// </summary>
    [AutoFormSettings(Title = "Service Item", FormBuilder = typeof(ProductFormBuilder))]
    public class ServiceItemForm : ModeForm, IServiceItemView
    {
        private readonly ServiceItemControl _serviceItem;

        public ServiceItemForm()
        {
            _serviceItem = Part("Service item", new ServiceItemControl());
        }

        public IServiceItemControl ServiceItemControl { get { return _serviceItem; } }
    }
}
