/*
 * Shows locations in a multi-column drop-down, keyed by a hidden Id column and displaying a
 * LocationName column that fills the width. Setup builds the columns, optionally an
 * Add/Edit/Delete context menu, and a controller that carries out those menu actions. Each time
 * the menu opens, Edit and Delete are enabled only when a location is selected. CreateSource gives
 * callers the bound list to fill.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Desktop.Controls.CustomTextCombo;
using Qualetec.Windows.Desktop.Controls.Product.Controllers;

namespace Qualetec.Windows.Desktop.Controls.Product
{
	public class LocationsCombo : CustomMultiColumnCombo
	{
		/// <summary>
		/// Read only inside Setup and the handler methods, so it must be set before Setup to take
		/// effect.
		/// </summary>
		private bool _showMenu = true;
		private ToolStripMenuItem mnuAdd;
		private ToolStripMenuItem mnuEdit;
		private ToolStripMenuItem mnuDelete;
		private ContextMenuStrip ctms;
		LocationsComboController _controller;

		#region WindowsFormDesigner Declaration

		private IContainer components = null;
		#endregion

		public LocationsCombo()
		{
			InitializeComponent();
		}

		#region Properties

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Guid? LocationId
		{
			// The "as" cast gives null when nothing is selected or the selected value is not a
			// Guid.
			get { return SelectedValue as Guid?; }
			set { SelectedValue = value; }
		}


		public bool AllowAdd
		{
			// The menu items exist only after Setup has run with ShowMenu true, so these setters
			// need that first.
			set { mnuAdd.Enabled = value; }
		}

		public bool AllowEdit
		{
			set { mnuEdit.Enabled = value; }
		}

		public bool AllowDelete
		{
			set { mnuDelete.Enabled = value; }
		}

		public Boolean ShowMenu
		{
			get { return _showMenu; }
			set { _showMenu = value; }
		}


		#endregion

		#region Public Methods

		public override void Setup()
		{
			DisplayMember = "LocationName";
			ValueMember = "Id";
			AddColumn("Id", "Id", "Id", false);
			AddColumn("LocationName", "Description", "LocationName", DataGridViewAutoSizeColumnMode.Fill, true);

			if (_showMenu)
			{
				SetupContexMenu();
			}

			// Created once, so calling Setup again keeps the same controller.
			if (_controller == null) _controller = new LocationsComboController(this);

			AddEventHandlers();

			base.Setup();
		}

		

		/// <summary>
		/// Reuses the bound list when DataSource already holds one, so repeated calls fill the same
		/// list instead of replacing it.
		/// </summary>
		public AsyncBindingList<Location> CreateSource()
		{
			AsyncBindingList<Location> result = DataSource as AsyncBindingList<Location>;
			if (result == null)
			{
				result = new AsyncBindingList<Location>(this);
				DataSource = result;
			}
			return result;
		}


		private void SetupContexMenu()
		{
			ctms = new ContextMenuStrip();
			mnuAdd = new ToolStripMenuItem("&Add Location",
											  Properties.Resources.tsbAdd_Image,
											  new EventHandler(OnAddClick));

			mnuEdit = new ToolStripMenuItem("&Edit Location",
											  Properties.Resources.tsbEdit_Image,
											  new EventHandler(OnEditClick));
			mnuDelete = new ToolStripMenuItem("&Delete Location",
											  Properties.Resources.tsbDelete_Image,
											  new EventHandler(OnDeleteClick));

			ctms.Items.Add(mnuAdd);
			ctms.Items.Add(mnuEdit);
			ctms.Items.Add(mnuDelete);

			ContextMenuStrip = ctms;
		}


		private void AddEventHandlers()
		{
			if (_showMenu)
			{
				ctms.Opening += ctms_Opening;
			}
		}

		private void RemoveEventHandlers()
		{
			if (_showMenu)
			{
				ctms.Opening -= ctms_Opening;
			}
		}

		#endregion

		#region Private Methods

		private void ctms_Opening(object sender, CancelEventArgs e)
		{
			// With no selection LocationId is null, so Edit and Delete are disabled; Add keeps
			// whatever AllowAdd last set.
			AllowEdit = AllowDelete = LocationId.HasValue;
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			_controller.AddLocation();
		}

		private void OnEditClick(object sender, EventArgs e)
		{
			_controller.EditLocation();

		}

		private void OnDeleteClick(object sender, EventArgs e)
		{
			_controller.DeleteLocation();
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// LocationsCombo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Caption = "Location";
			this.Name = "LocationsCombo";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
