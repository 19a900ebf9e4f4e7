/*
 * Shows a read-only grid of one owner's contacts that selects a single full row at a time, with
 * its columns built in code. OwnerId falls back to the form handler's UniqueId when no id is set
 * and the handler is an IModeView. On the first load outside the designer, Setup creates one
 * ContactGridController. RefreshData asks that controller to reload, and CreateSource hands it an
 * AsyncBindingList bound to the grid. BeginDataBinding and EndDataBinding bracket updates, and the
 * controller is disposed together with the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Interfaces;

namespace Qualetec.Windows.Desktop.Controls.Color
{
    using Contact = Qualetec.DorlaBex.Service.Common.DTO.Contact;

    /// <summary>
    /// The contacts of one customer or supplier, primary contact first in bold. The owner is
    /// OwnerId, or else the record of the form the grid is placed on. The grid sets itself up when
    /// it is first shown; its ContactGridController loads the contacts and carries out the buttons.
    /// </summary>
    public class ContactGrid : QualetecGrid, IPluginControl, IControlDataBinding
    {
        private ContactGridController _controller;
        private Guid _ownerId;

        public ContactGrid()
        {
            // AutoGenerateColumn is false, so only the six columns below appear, each filled from
            // the Contact property named in its DataPropertyName.
            var grid = new QualetecDataGridView
            {
                Name = "grdContact", Dock = DockStyle.Fill, AutoGenerateColumn = false, ReadOnly = true, MultiSelect = false,
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.SystemColors.Window
            };
            grid.Columns.AddRange(new DataGridViewColumn[]
            {
                new DataGridViewCheckBoxColumn { Name = "IsPrimary", DataPropertyName = "IsPrimary", HeaderText = "Primary", Width = 50 },
                new DataGridViewTextBoxColumn { Name = "FullName", DataPropertyName = "FullName", HeaderText = "Name", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill },
                new DataGridViewTextBoxColumn { Name = "Title", DataPropertyName = "Title", HeaderText = "Title" },
                new DataGridViewTextBoxColumn { Name = "Phone", DataPropertyName = "Phone", HeaderText = "Phone" },
                new DataGridViewTextBoxColumn { Name = "Mobile", DataPropertyName = "Mobile", HeaderText = "Mobile" },
                new DataGridViewTextBoxColumn { Name = "Email", DataPropertyName = "Email", HeaderText = "Email", Width = 150 }
            });
            Controls.Add(grid);
            // Bringing the grid to the front of the z-order makes it dock last, so Fill takes only
            // the space left by any other docked children.
            grid.BringToFront();
            // Registers this grid as GridResult, the grid that CreateSource and the data-binding
            // bracket work on.
            GridResult = grid;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFormHandler FormHandler { get; set; }

        public TordeMex.EntityType OwnerType { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid OwnerId
        {
            get
            {
                var view = FormHandler as IModeView;
                // Example: if OwnerId was never set (Guid.Empty) and the handler is an IModeView,
                // the view's UniqueId is returned. An explicitly set id always wins.
                return _ownerId == Guid.Empty && view != null ? view.UniqueId : _ownerId;
            }
            set { _ownerId = value; }
        }

        [Browsable(false)]
        public Contact SelectedContact
        {
            // Null when no row is selected or the selected record is not a Contact.
            get { return SelectedRecord as Contact; }
        }

        /// <summary>
        /// The list the grid shows, created and bound on first use.
        /// </summary>
        public AsyncBindingList<Contact> CreateSource()
        {
            // Reuses the list already bound, so repeated calls keep one source and do not rebind
            // the grid.
            var source = GridResult.DataSource as AsyncBindingList<Contact>;
            if (source == null)
            {
                source = new AsyncBindingList<Contact>(GridResult);
                GridResult.DataSource = source;
            }
            return source;
        }

        public void RefreshData()
        {
            // Does nothing before Setup has run.
            if (_controller != null)
                _controller.InitializeData();
        }

        public override void Setup()
        {
            // The guard makes Setup run only once, even though OnLoad and outside callers may both
            // call it.
            if (_controller != null) return;
            base.Setup();
            _controller = new ContactGridController(this);
        }

        public void BeginDataBinding()
        {
            GridResult.BeginUpdate();
        }

        public void EndDataBinding()
        {
            GridResult.EndUpdate();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer no controller is created.
            if (!DesignMode) Setup();
        }

        protected override void Dispose(bool disposing)
        {
            // The controller is disposed and cleared, so a later RefreshData does nothing.
            if (disposing && _controller != null)
            {
                _controller.Dispose();
                _controller = null;
            }
            base.Dispose(disposing);
        }
    }
}
