/*
 * Contract for a supplier import plugin: ImportProduct runs an import described by an ImportInfo
 * and reports through ImportStart, Importing and ImportComplete, while StopImport is a settable
 * flag.
 */
using System;
using Qualetec.Plugins.Supplier.Events;
using Qualetec.Windows.Plugins;

namespace Qualetec.Plugins.Supplier.Contracts
{
    public interface IPluginSupplier
    {
        #region Events

        event Action<ImportProgressEventArgs> ImportStart;
        event Action<ImportProgressEventArgs> Importing;
        event Action ImportComplete;

        #endregion

        #region Properties

        bool StopImport { get; set; }

        #endregion

        #region Methods

        void ImportProduct(ImportInfo info);

        #endregion
    }
}
