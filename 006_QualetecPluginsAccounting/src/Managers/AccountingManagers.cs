/*
 * Window managers for the accounting Export and Import screens, both built on AutoManager. Each
 * manager hands its base a form holder made from a fixed key and the form name. It then supplies
 * the matching form builder, and the presenter used when the screen runs as a search.
 */
using System;
using Qualetec.Plugins.Accounting.Forms;
using Qualetec.Plugins.Accounting.Presenters;
using Qualetec.Windows.Builder;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Commands;
using Qualetec.Windows.Common.Manager;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;
using Qualetec.Windows.Presenter;

namespace Qualetec.Plugins.Accounting.Managers
{
    /// <summary>
    /// Marker interface with no members of its own, giving the export manager a type distinct from
    /// other window managers.
    /// </summary>
    public interface IAccountingExportManager : IWindowManager
    {
    }

    public interface IAccountingImportManager : IWindowManager
    {
    }

    /// <summary>
    /// Opens frmExport (a search command) to send records to the accounting package.
    /// </summary>
    public class AccountingExportManager : AutoManager, IAccountingExportManager
    {
        /// <summary>
        /// The fixed key and the name Export identify this screen's form to the base manager.
        /// </summary>
        public AccountingExportManager()
            : base(new AccountingFormHolder(Guid.Parse("6D0F3A41-2C7B-4E85-9A13-7B52C4E9D820"), "Export"))
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ExportFormBuilder(formInfo);
        }

        /// <summary>
        /// Each search run gets a new ExportPresenter bound to the command and its info.
        /// </summary>
        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new ExportPresenter(command, commandInfo);
        }
    }

    /// <summary>
    /// Opens frmImport (a search command) to take customers or suppliers from the accounting package.
    /// </summary>
    public class AccountingImportManager : AutoManager, IAccountingImportManager
    {
        public AccountingImportManager()
            : base(new AccountingFormHolder(Guid.Parse("A4E27C90-5B1D-4F3A-8E66-0C93D7B1F254"), "Import"))
        {
        }

        protected override FormBuilder CreateFormBuilder(IFormInformation formInfo, Command command = null)
        {
            return new ImportFormBuilder(formInfo);
        }

        public override IPresenter CreateSearchPresenter(Command command, ICommandInfo commandInfo)
        {
            return new ImportPresenter(command, commandInfo);
        }
    }

    /// <summary>
    /// Form holder that records a form name alongside the key passed to FormHolder.
    /// </summary>
    internal class AccountingFormHolder : FormHolder
    {
        public AccountingFormHolder(Guid key, string formName)
            : base(key)
        {
            FormName = formName;
        }
    }
}
