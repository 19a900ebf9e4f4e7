/*
 * Offers vehicle makes from an AsyncBindingList<VehicleMake> and adds a right-click menu with Add
 * Make and Edit Make items. Setup builds the menu, attaches its handlers and creates one
 * MakeComboController that is given this control. Disposing detaches those handlers and disposes
 * the controller. The menu raises Add with the click's sender and arguments, and Edit with the
 * selected make's Guid; the editing itself is left to subscribers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Desktop.Controls.Vehicle.Controllers;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public partial class MakeComboControl : CustomComboBox
    {
        private MakeComboController _controller;

        public event EventHandler Add;

        public event Action<Guid> Edit;

        public MakeComboControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? MakeId
        {
            get
            {
                var make = SelectedItem as VehicleMake;

                return make != null ? make.Id : (Guid?)null;
            }
            set
            {
                var source = this.DataSource as AsyncBindingList<VehicleMake>;

                // Matches by Id. A null value, an unknown id or an unbound list all leave no make
                // selected.
                if (source != null && value.HasValue)
                {
                    VehicleMake make = source.Where(m => m.Id.Equals(value)).FirstOrDefault();

                    SelectedItem = make;
                }
                else
                {
                    SelectedItem = null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowEdit
        {
            set
            {
                // The menu item exists only after Setup has run SetupContextMenus, so earlier
                // assignments are ignored.
                if (tsEdit != null)
                {
                    tsEdit.Enabled = value;
                }
            }
        }

        public override void Setup()
        {
            base.Setup();

            // The menus must be created first, because AddEventHandlers subscribes to ctxMenu,
            // tsAdd and tsEdit and would otherwise dereference null fields.
            if (ctxMenu == null)
            {
                SetupContextMenus();
                AddEventHandlers();
            }

            if (_controller == null)
            {
                _controller = new MakeComboController(this);
            }
        }

        public AsyncBindingList<VehicleMake> CreateSource()
        {
            AsyncBindingList<VehicleMake> source = new AsyncBindingList<VehicleMake>(this);
            DataSource = source;
            return source;
        }

        private void AddEventHandlers()
        {
            ctxMenu.Popup += ctxMenu_Popup;

            tsAdd.Click += tsAdd_Click;
            tsEdit.Click += tsEdit_Click;
        }

        private void RemoveEventHandlers()
        {
            if (ctxMenu != null)
            {
                ctxMenu.Popup -= ctxMenu_Popup;

                tsAdd.Click -= tsAdd_Click;
                tsEdit.Click -= tsEdit_Click;
            }

            if (_controller != null)
            {
                // The controller is owned by this control and is disposed together with it.
                _controller.Dispose();
            }
        }

        private void SetupContextMenus()
        {
            ctxMenu = new System.Windows.Forms.ContextMenu();

            tsAdd = new System.Windows.Forms.MenuItem("Add Make");
            tsEdit = new System.Windows.Forms.MenuItem("Edit Make");

            ctxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { tsAdd, tsEdit });

            // An existing context menu keeps its own items and gains these two; when there is
            // none, this menu becomes the control's menu.
            if (ContextMenu != null)
            {
                ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { tsAdd, tsEdit });
                ctxMenu = ContextMenu;
            }
            else
                ContextMenu = ctxMenu;
        }

        #region ContextMenu

        private void ctxMenu_Popup(object sender, EventArgs e)
        {
            // Edit is enabled only while a make is selected, which lets tsEdit_Click read
            // MakeId.Value without it being null.
            AllowEdit = MakeId.HasValue;
        }

        private void tsEdit_Click(object sender, EventArgs e)
        {
            if (Edit != null)
                Edit(MakeId.Value);
        }

        private void tsAdd_Click(object sender, EventArgs e)
        {
            if (Add != null)
                Add(sender, e);
        }

        #endregion ContextMenu
    }
}
