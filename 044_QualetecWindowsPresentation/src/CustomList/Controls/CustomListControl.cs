/*
 * The custom list editor: list types, the entries of the selected type, and the entry being
 * edited. The lists are read and written through the company service; system entries cannot be
 * changed or deleted.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.View.CustomList;

namespace Qualetec.Windows.Presentation.CustomList.Controls
{
    /// <summary>
    /// Three panes work in a chain. Selecting a type reloads that type's entries, selecting an
    /// entry loads it into the detail pane, and the detail's Save and Cancel write back or revert.
    /// Add creates a new entry that exists only in _editing until it is saved.
    /// </summary>
    public class CustomListControl : System.Windows.Forms.UserControl, ICustomListControl
    {
        /// <summary>
        /// The type grid keeps a fixed 220 pixel width down the left side.
        /// </summary>
        private readonly CustomListTypeGrid _types = new CustomListTypeGrid { Dock = DockStyle.Left, Width = 220 };
        private readonly CustomListGrid _entries = new CustomListGrid { Dock = DockStyle.Fill };
        private readonly CustomListDetail _detail = new CustomListDetail { Dock = DockStyle.Bottom };
        /// <summary>
        /// The entry grid's data source. It stays null until OnLoad creates it, and LoadEntries
        /// does nothing while it is null.
        /// </summary>
        private AsyncBindingList<DorlaBex.Service.Common.DTO.CustomList> _list;
        /// <summary>
        /// The entry shown in the detail pane, or null. An entry created by Adding is not in _list,
        /// and SaveEntry relies on that to choose between adding and updating.
        /// </summary>
        private DorlaBex.Service.Common.DTO.CustomList _editing;

        public CustomListControl()
        {
            // WinForms docks children from the last one added back to the first. The left-docked
            // type grid therefore takes the full height, the detail pane sits at the bottom of
            // what remains, and the entry grid fills the rest.
            Controls.Add(_entries);
            Controls.Add(_detail);
            Controls.Add(_types);
            _types.SelectionChanged += (s, e) => LoadEntries();
            _entries.SelectionChanged += (s, e) => Edit(_entries.SelectedCustomList);
            // The new entry gets a fresh Guid and the currently loaded type's id. Until it is
            // saved, it exists only in _editing.
            _entries.Adding += (s, e) => Edit(new DorlaBex.Service.Common.DTO.CustomList { Id = Guid.NewGuid(), CustomListTypeId = _entries.CustomListTypeId });
            // Only Delete is handled here; CustomListGrid itself turns the Add button into its
            // Adding event.
            _entries.ButtonClick += (s, t, e) => { if (t == ButtonType.Delete) DeleteEntry(); };
            _detail.Save += (s, e) => SaveEntry();
            // Cancelling reloads the grid's current selection into the detail, which drops an
            // unsaved new entry.
            _detail.Cancelled += (s, e) => Edit(_entries.SelectedCustomList);
        }

        public ICustomListTypeGrid CustomListType { get { return _types; } }
        public ICustomListGrid CustomList { get { return _entries; } }
        public ICustomListDetail CustomListDetail { get { return _detail; } }
        /// <summary>
        /// Enables or disables both grids together.
        /// </summary>
        public bool AllowSelection { set { _types.Enabled = _entries.Enabled = value; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both sources are created before anything is fetched. Setting _list here is what lets
            // LoadEntries run from this point on.
            _list = _entries.CreateSource();
            var types = _types.CreateSource();
            var response = Agent.CompanyService.FindCustomListType(new FindCustomListTypeRequest());
            // A failed response leaves the type list empty and shows no message.
            if (response.Success) types.AddRange(response.CustomListTypes);
            _types.SelectFirstRow();
            // Called directly as well as through the type grid's SelectionChanged, so the entries
            // load even if selecting the first row raised no event.
            LoadEntries();
        }

        private void LoadEntries()
        {
            var type = _types.SelectedCustomListType;
            // Before load, or with no type selected, the current entries and detail are left as
            // they are.
            if (_list == null || type == null) return;
            // Set before the reload, so that Adding and Edit both use the newly selected type.
            _entries.CustomListTypeId = type.CustomListTypeId;
            // Cleared before the fetch, so a failed response leaves the grid empty rather than
            // showing the previous type's entries.
            _list.Clear();
            var response = Agent.CompanyService.FindCustomList(new FindCustomListRequest { CustomListTypeId = type.CustomListTypeId });
            if (response.Success) _list.AddRange(response.CustomList);
            // Resets the detail to whatever the refilled grid now has selected, which may be null.
            Edit(_entries.SelectedCustomList);
        }

        private void Edit(DorlaBex.Service.Common.DTO.CustomList entry)
        {
            _editing = entry;
            // The values are set inside a data-binding bracket so that they are not treated as the
            // user's change. AllowSave is set to false afterwards in any case.
            _detail.BeginDataBinding();
            _detail.Description = entry == null ? string.Empty : entry.Description;
            _detail.IsSystem = entry != null && entry.IsSystem;
            _detail.CustomLisTypeId = _entries.CustomListTypeId;
            _detail.EndDataBinding();
            // Editable only when an entry is present and is not a system entry. For example, an
            // entry with IsSystem true shows its description read-only.
            _detail.AllowEdit = entry != null && !entry.IsSystem;
            _detail.AllowSave = false;
        }

        private void SaveEntry()
        {
            // With nothing loaded (for instance, no type selected), Save does nothing.
            if (_editing == null) return;
            _editing.Description = _detail.Description;
            // An entry that came from Adding is not in the grid's list, so it is sent as an add;
            // an entry selected from the grid is sent as an update.
            bool isNew = !_list.Contains(_editing);
            // The cast gives both branches of the conditional the common ResponseBase type.
            var response = isNew
                ? (DorlaBex.Service.Common.Response.ResponseBase)Agent.CompanyService.AddCustomList(new AddCustomListRequest { CustomList = _editing })
                : Agent.CompanyService.UpdateCustomList(new UpdateCustomListRequest { CustomList = _editing });
            if (!response.Success)
            {
                // On failure the detail keeps the typed text and no reload happens. The in-memory
                // entry already carries the new description.
                ApplicationManager.MessageShowWarning(response.Message, "Unable to save custom list");
                return;
            }
            // Saved is raised before the reload. LoadEntries then resets the detail to the grid's
            // selection, with Save disabled.
            _detail.RaiseSaved();
            LoadEntries();
        }

        private void DeleteEntry()
        {
            var entry = _entries.SelectedCustomList;
            // Short-circuit order: nothing is asked for a missing or system entry. Any answer
            // other than Yes (No or Cancel) stops the delete.
            if (entry == null || entry.IsSystem || ApplicationManager.MessageBoxYesNoCancel("Are you sure you want to delete this record?", "Custom List") != DialogResult.Yes)
                return;
            var response = Agent.CompanyService.DeleteCustomList(new DeleteCustomListRequest { Id = entry.Id });
            if (!response.Success)
                ApplicationManager.MessageShowWarning(response.Message, "Unable to delete custom list");
            // Reloads even after a failed delete, so the grid shows the server's current entries.
            LoadEntries();
        }
    }
}
