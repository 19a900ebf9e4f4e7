/*
 * The plain grid of a plug-in tab page: the records that belong to the record of the form the tab
 * sits on (its IModeView.UniqueId), loaded from the server each time the page is shown.
 */
using System;
using System.Collections.Generic;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.Windows.CommandInfos;
using Qualetec.Windows.Common.Commands;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Presentation.Common
{
    public abstract class RecordTabGrid<T> : GridControl<T>, IPluginControl
    {
        protected RecordTabGrid()
        {
            // a tab's list shows only the buttons that its own class handles
            DisplayAddButton = DisplayEditButton = DisplayDeleteButton = DisplayViewButton = DisplayCloseButton = false;
        }

        // Shows Add and Edit: Add opens the manager's add screen for the saved record of the form and lists the tab
        // again when it closes; Edit or a double click opens the selected record.
        protected void OpensRecords<TManager>(Func<ICommandInfo> newRecord, Func<T, ICommandInfo> record) where TManager : IWindowManager
        {
            DisplayAddButton = DisplayEditButton = true;
            ButtonClick += (s, t, e) =>
            {
                if (t == ButtonType.Add && OwnerId != Guid.Empty)
                {
                    ApplicationManager.Manager<TManager>().Execute(new AddCommand(SavingType.SaveAndClose, FormModal.Dialog, newRecord()));
                    RefreshData();
                }
                else if (t == ButtonType.Edit && Selected != null)
                    ApplicationManager.Manager<TManager>().Execute(new EditCommand(record(Selected), ApplicationManager.GetFormDisplayMode(FindForm())));
            };
        }

        public IFormHandler FormHandler { get; set; }

        public Guid OwnerId
        {
            get
            {
                var view = FormHandler as IModeView;
                return view != null ? view.UniqueId : Guid.Empty;
            }
        }

        protected abstract IEnumerable<T> FindRecords(Guid ownerId);

        public void RefreshData()
        {
            var source = CreateSource();
            if (OwnerId == Guid.Empty) return;
            var records = FindRecords(OwnerId);
            if (records == null) return;
            source.BeginBinding();
            source.AddRange(records);
            source.EndBinding();
        }

        protected IEnumerable<T> Result(ResponseBase response, IEnumerable<T> records)
        {
            if (response.Success) return records ?? new T[0];
            ApplicationManager.MessageShowWarning(response.Message, "Unable to load records");
            return null;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && !DesignMode) RefreshData();
        }
    }
}
