/*
 * Form holder that gives the import window a fixed GUID identifier and the display name Import
 * Products.
 */
namespace Qualetec.Plugins.Supplier.Managers
{
    using System;

    using Qualetec.Windows.Manager;

    internal class ImportProductFormHolder : FormHolder
    {
        #region Constructor

        public ImportProductFormHolder()
            : base(Guid.Parse("EE6406E0-2071-49F7-B1AE-CA9DB7AFBC55"))
        {
            this.FormName = "Import Products";
        }

        #endregion
    }
}
