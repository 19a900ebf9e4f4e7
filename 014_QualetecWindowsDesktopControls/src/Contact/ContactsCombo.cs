/*
 * Lists one owner's contacts in a multi-column drop-down, with a right-click menu to add, edit and
 * delete them. Setup sets the columns, builds the menu, creates the ContactsComboController once
 * and asks it to load, then runs the base Setup. After that, a changed OwnerId reloads. The menu
 * items call the controller. ContactId reads and writes the selected Id, with Guid.Empty meaning
 * no selection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Desktop.Controls.Contact.Controllers;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;

namespace Qualetec.Windows.Desktop.Controls.Contact
{
    /// <summary>
    /// Offers the contacts of one customer or supplier (OwnerType, OwnerId), with Add, Edit and
    /// Delete Contact in its right-click menu. Setup creates the controller that loads the list and
    /// carries out the menu; a new OwnerId loads that owner's contacts.
    /// </summary>
    public class ContactsCombo : CustomMultiColumnCombo
    {
        private ContactsComboController _controller;
        private Guid _ownerId;
        private ContextMenuStrip ctms;
        private ToolStripMenuItem mnuAdd;
        private ToolStripMenuItem mnuEdit;
        private ToolStripMenuItem mnuDelete;

        public ContactsCombo()
        {
            Caption = "Contact";
        }

        public TordeMex.EntityType OwnerType { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid OwnerId
        {
            get { return _ownerId; }
            set
            {
                // Assigning the same owner again does not reload.
                if (_ownerId == value) return;
                _ownerId = value;
                if (_controller != null) _controller.InitializeContactData();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid ContactId
        {
            get { return SelectedValue as Guid? ?? Guid.Empty; }
            // Empty becomes null, so clearing the id leaves no item selected instead of searching
            // for an Empty Id.
            set { SelectedValue = value == Guid.Empty ? null : (object)value; }
        }

        public override void Setup()
        {
            DisplayMember = "Description";
            ValueMember = "Id";
            // The hidden Id column carries the value that ValueMember selects by.
            AddColumn("Id", "Id", "Id", false);
            AddColumn("Description", "Name", "Description", DataGridViewAutoSizeColumnMode.Fill, true);
            AddColumn("Phone", "Phone", "Phone", true);
            AddColumn("Mobile", "Mobile", "Mobile", true);

            ctms = new ContextMenuStrip();
            // The menu handlers use _controller, which is created further down in this same Setup,
            // before the strip can be opened.
            mnuAdd = new ToolStripMenuItem("&Add Contact", Properties.Resources.tsbAdd_Image, (s, e) => _controller.AddContact());
            mnuEdit = new ToolStripMenuItem("&Edit Contact", Properties.Resources.tsbEdit_Image, (s, e) => _controller.EditContact());
            mnuDelete = new ToolStripMenuItem("&Delete Contact", Properties.Resources.tsbDelete_Image, (s, e) => _controller.DeleteContact());
            ctms.Items.AddRange(new ToolStripItem[] { mnuAdd, mnuEdit, mnuDelete });
            // Items are enabled each time the menu opens. Add needs an owner, and Edit and Delete
            // need a selected contact. Example: with an owner set but no contact selected, only
            // Add is enabled.
            ctms.Opening += (s, e) =>
            {
                mnuAdd.Enabled = OwnerId != Guid.Empty;
                mnuEdit.Enabled = mnuDelete.Enabled = ContactId != Guid.Empty;
            };
            ContextMenuStrip = ctms;

            // A second Setup keeps the existing controller; AddColumn skips column names that
            // already exist.
            if (_controller == null)
            {
                _controller = new ContactsComboController(this);
                _controller.InitializeContactData();
            }
            base.Setup();
        }

        public AsyncBindingList<EntitySummaryName> CreateSource()
        {
            // Each call binds a fresh list and replaces the previous DataSource.
            var source = new AsyncBindingList<EntitySummaryName>(this);
            DataSource = source;
            return source;
        }
    }
}
