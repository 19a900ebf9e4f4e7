/*
 * The "Permission" tab of the role screen: the privileges the role has and those it has not, by
 * name; Exclude and Include move the selected ones to the other list. The role is the one the
 * screen edits; a move enables the screen's Save, and when the screen saves, the privileges the
 * role has are stored as its privileges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qualetec.DorlaBex.Proxy;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;
using Qualetec.Windows.View.Privilege;
using PrivilegeDto = Qualetec.DorlaBex.Service.Common.DTO.Privilege;

namespace Qualetec.Windows.Presentation.Privilege.Controls
{
    /// <summary>
    /// Two-list editor of a role's privileges. Setting FormHandler to a mode view wires everything:
    /// it takes the role id from the view, loads all privileges split by what the role holds, and
    /// hooks the view's save. The two buttons move the selected items between the bound lists, mark
    /// the control dirty and raise an event the view uses to allow commit. On save only the Has
    /// list is sent, and only when something has moved.
    /// </summary>
    public class PrivilegeControl : UserControl, IPrivilegeControl, IPluginControl, ISynchronizeControlInvoke
    {
        private readonly ListBox _included = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", SelectionMode = SelectionMode.MultiExtended };
        private readonly ListBox _excluded = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name", SelectionMode = SelectionMode.MultiExtended };
        private readonly Button _exclude = new Button { Text = "Exclude >", AutoSize = true };
        private readonly Button _include = new Button { Text = "< Include", AutoSize = true };
        /// <summary>
        /// Each list box is bound to its own list; loads and moves change these lists, not the
        /// boxes' items directly.
        /// </summary>
        private AsyncBindingList<PrivilegeDto> _includedSource, _excludedSource;
        /// <summary>
        /// Null until FormHandler is given a mode view.
        /// </summary>
        private IModeView _view;

        public PrivilegeControl()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            table.Controls.Add(new Label { Text = "Has", AutoSize = true }, 0, 0);
            table.Controls.Add(new Label { Text = "Has not", AutoSize = true }, 2, 0);
            table.Controls.Add(_included, 0, 1);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true };
            buttons.Controls.Add(_exclude);
            buttons.Controls.Add(_include);
            table.Controls.Add(buttons, 1, 1);
            table.Controls.Add(_excluded, 2, 1);
            Controls.Add(table);
            // Both lists are created once and bound before any button can be clicked.
            _includedSource = CreateSourceIncluded();
            _excludedSource = CreateSourceExcluded();
            // The buttons stay disabled until LoadPrivileges succeeds, so a new role or a failed
            // load cannot be edited.
            AllowEditPrivilege = false;

            // Exclude moves from Has to Has not; Include moves the other way.
            _exclude.Click += (s, e) => Move(_included, _includedSource, _excludedSource, ExcludePrivilege);
            _include.Click += (s, e) => Move(_excluded, _excludedSource, _includedSource, IncludePrivilege);
        }

        public event EventHandler IncludePrivilege;
        public event EventHandler ExcludePrivilege;

        public Guid RoleId { get; set; }
        /// <summary>
        /// Set by any move and cleared only by a successful save.
        /// </summary>
        public bool IsDirty { get; private set; }
        public bool AllowEditPrivilege { set { _include.Enabled = _exclude.Enabled = value; } }

        public IFormHandler FormHandler
        {
            set
            {
                // Anything other than a mode view leaves the control unwired and empty.
                _view = value as IModeView;
                if (_view == null) return;
                RoleId = _view.UniqueId;
                // Saving, enabling commit and loading all depend on the view, so they are wired
                // here rather than in the constructor; RoleId is set first because LoadPrivileges
                // reads it.
                _view.OnSave += (s, e) => SavePrivileges();
                IncludePrivilege += (s, e) => _view.AllowCommit = true;
                ExcludePrivilege += (s, e) => _view.AllowCommit = true;
                LoadPrivileges();
            }
        }

        public AsyncBindingList<PrivilegeDto> CreateSourceExcluded()
        {
            _excluded.DataSource = new AsyncBindingList<PrivilegeDto>(this);
            return (AsyncBindingList<PrivilegeDto>)_excluded.DataSource;
        }

        public AsyncBindingList<PrivilegeDto> CreateSourceIncluded()
        {
            _included.DataSource = new AsyncBindingList<PrivilegeDto>(this);
            return (AsyncBindingList<PrivilegeDto>)_included.DataSource;
        }

        public PrivilegeDto[] GetExcludedPrivileges()
        {
            return _excludedSource.ToArray();
        }

        public PrivilegeDto[] GetIncludedPrivileges()
        {
            return _includedSource.ToArray();
        }

        void ISynchronizeControlInvoke.ResumeLayout()
        {
            ResumeLayout();
        }

        private void Move(ListBox from, AsyncBindingList<PrivilegeDto> source, AsyncBindingList<PrivilegeDto> target, EventHandler moved)
        {
            // Copied to a list first, so the removals below do not run over the live SelectedItems
            // collection.
            var selected = from.SelectedItems.Cast<PrivilegeDto>().ToList();
            // An empty selection moves nothing, leaves IsDirty alone and raises no event.
            if (selected.Count == 0) return;
            selected.ForEach(p => source.Remove(p));
            target.AddRange(selected);
            IsDirty = true;
            // Raised after the lists change, so a handler sees the moved state.
            if (moved != null) moved(this, EventArgs.Empty);
        }

        // A new role has no privileges to show until it is saved and opened for editing.
        private void LoadPrivileges()
        {
            if (RoleId == Guid.Empty) return;
            var privileges = Agent.SecurityService.FindPrivilege(new FindPrivilegeRequest());
            var held = Agent.SecurityService.FindGroupPrivilege(new FindSecurityGroupPrivilegeRequest { SecurityGroupId = RoleId });
            // If either lookup fails, both lists stay empty and the buttons stay disabled.
            if (!privileges.Success || !held.Success) return;
            // Example: with privileges 1, 2 and 3 and the role holding 2, Has shows 2 and Has not
            // shows 1 and 3.
            var ids = new HashSet<int>(held.SecurityGroupPrevileges.Select(p => p.PrevilegeId));
            _includedSource.AddRange(privileges.Privileges.Where(p => ids.Contains(p.PrivilegeId)));
            _excludedSource.AddRange(privileges.Privileges.Where(p => !ids.Contains(p.PrivilegeId)));
            AllowEditPrivilege = true;
        }

        private void SavePrivileges()
        {
            // Nothing is sent unless a move has happened since the last successful save.
            if (!IsDirty) return;
            // The full Has list is sent, not the individual moves.
            var response = Agent.SecurityService.UpdateSecurityGroupPrivilege(new UpdateSecurityGroupPrivilegeRequest
            {
                SecurityGroupId = RoleId,
                PrivilegeIds = GetIncludedPrivileges().Select(p => p.PrivilegeId).ToArray()
            });
            // After a failure IsDirty stays set, so the next save sends the list again.
            if (response.Success)
                IsDirty = false;
            else
                ApplicationManager.MessageShowWarning(response.Message, "Unable to update the role's privileges");
        }
    }
}
