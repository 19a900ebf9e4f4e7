/*
 * Contract for a product import panel that raises BrowseFile, exposes the chosen format and
 * supplier id, holds an editable path, and sets initial focus.
 */
using System;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IImportProductControl
    {
        #region Events

        event EventHandler BrowseFile;

        #endregion

        #region Properties

        string SelectedFormat { get; }

        Guid SelectedSupplierId { get; }

        string ImportPath { get; set;}

        #endregion

        #region Methods

        void SetInitialFocus();

        #endregion
    }
}
