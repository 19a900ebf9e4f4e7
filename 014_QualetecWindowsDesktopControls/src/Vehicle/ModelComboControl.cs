/*
 * Offers the models of one vehicle make from an AsyncBindingList<VehicleModel>, with Add Model and
 * Edit Model items in a right-click menu. VehicleMakeId holds the current make and tells the
 * ModelComboController whenever it changes. The controller is created once in Setup and is given
 * this control. The menu enables Add only when a make is set and Edit only when a model is
 * selected, then raises Add or Edit for subscribers to handle.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Common;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Combos;
using Qualetec.Windows.Desktop.Controls.Vehicle.Controllers;
using Qualetec.Windows.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Vehicle
{
    public partial class ModelComboControl : CustomComboBox, IControlDataBinding
    {
        private Guid? _makeId;

        private ModelComboController _controller;

        public event EventHandler Add;

        public event Action<Guid> Edit;

        public ModelComboControl()
        {
            InitializeComponent();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? VehicleMakeId
        {
            get { return _makeId; }
            set
            {
                // Only a real change notifies the controller. Setting make A twice reloads
                // nothing, while a change from A to B, or from B to null, calls NotifyMakeChanged
                // once.
                if (_makeId != value)
                {
                    _makeId = value;
                    NotifyMakeChanged();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? ModelId
        {
            get
            {
                // Reads the bound value. Anything that is not a Guid, including no selection at
                // all, comes back as null.
                return SelectedValue as Guid?;
            }
            set
            {
                if (value != null)
                {
                    SelectedValue = value;
                }
                else
                {
                    SelectedItem = null;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowAdd
        {
            set
            {
                // The menu items stay null until SetupContextMenus runs, so this setter and
                // AllowEdit do nothing before Setup.
                if (tsAdd != null)
                {
                    tsAdd.Enabled = value;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowEdit
        {
            set
            {
                if (tsEdit != null)
                {
                    tsEdit.Enabled = value;
                }
            }
        }

        public override void Setup()
        {
            base.Setup();

            // The menu must exist before AddEventHandlers subscribes to its items.
            if (ctxMenu == null)
            {
                SetupContextMenus();
                AddEventHandlers();
            }

            if (_controller == null)
            {
                _controller = new ModelComboController(this);
            }
        }

        public AsyncBindingList<VehicleModel> CreateSource()
        {
            AsyncBindingList<VehicleModel> source = new AsyncBindingList<VehicleModel>(this);

            DataSource = source;

            return source;
        }

        private void NotifyMakeChanged()
        {
            // A make set before Setup creates the controller is stored in _makeId but is not
            // reported to any controller.
            if (_controller != null)
            {
                _controller.VehicelMakeChanged();
            }
        }

        #region Setup

        private void SetupContextMenus()
        {
            ctxMenu = ContextMenu ?? new System.Windows.Forms.ContextMenu();

            tsAdd = new System.Windows.Forms.MenuItem("Add Model");
            tsEdit = new System.Windows.Forms.MenuItem("Edit Model");

            ctxMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { tsAdd, tsEdit });

            // Adds the items to an existing context menu rather than replacing it.
            if (ContextMenu == null)
                ContextMenu = ctxMenu;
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
                _controller.Dispose();
            }
        }

        #endregion Setup

        #region Context Menu

        private void ctxMenu_Popup(object sender, EventArgs e)
        {
            AllowAdd = VehicleMakeId.HasValue;
            // Enabling Edit only when a model is selected keeps tsEdit_Click from reading
            // ModelId.Value on null.
            AllowEdit = ModelId.HasValue;
        }

        private void tsEdit_Click(object sender, EventArgs e)
        {
            if (Edit != null)
                Edit(ModelId.Value);
        }

        private void tsAdd_Click(object sender, EventArgs e)
        {
            if (Add != null)
                Add(sender, e);
        }

        #endregion Context Menu

        #region IControlDataBinding Members

        public void BeginDataBinding()
        {
            // BeginUpdate runs inside the callback handed to Utilities.SynchronizeContext. The
            // callback ignores its state argument, which is passed as null; EndDataBinding does
            // the same with EndUpdate.
            Utilities.SynchronizeContext(new SendOrPostCallback((d) =>
            {
                BeginUpdate();
            }), null);
        }

        public void EndDataBinding()
        {
            Utilities.SynchronizeContext(new SendOrPostCallback((d) =>
            {
                EndUpdate();
            }), null);
        }

        #endregion IControlDataBinding Members
    }
}
