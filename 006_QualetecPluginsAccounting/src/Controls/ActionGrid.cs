/*
 * Shows ExportImportAction items in a read-only, two-column grid (Action, Description) and styles
 * each row by the action's state. Setup gives the inner grid to the base class as GridResult
 * before base.Setup runs, then hooks the grid's RowFormatting event; Dispose unhooks it and
 * releases a bold font that is created only when first needed. CreateSource binds a new
 * AsyncBindingList to the inner grid and returns it so callers can fill it. SelectedRecord moves
 * the current cell to the row whose bound action has the same Id as the value given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Grid;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// To view grid composite with export
    /// actions.
    /// </summary>
    public class ActionGrid : QualetecGrid
    {
        private System.ComponentModel.IContainer components;
        private QualetecDataGridView grdAction;
        private System.Windows.Forms.DataGridViewTextBoxColumn Action;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        /// <summary>
        /// Bold copy of the grid font, built on the first Completed row and reused for every later
        /// one; owned by this control and disposed in Dispose.
        /// </summary>
        private Font boldFont;

        public ActionGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// implements view wrapping with rows
        /// defined on grid composite view.
        /// </summary>
        public override void Setup()
        {
            // GridResult is set first so that it is already in place when base.Setup runs; the row
            // handler is attached only after the base setup.
            this.GridResult = this.grdAction;
            base.Setup();
            this.AddEventHandlers();
        }

        /// <summary>
        /// adds event handlers required
        /// by export action grid control.
        /// </summary>
        private void AddEventHandlers()
        {
            // RemoveEventHandlers detaches this handler in Dispose; a new delegate to the same
            // method on the same instance is equal to this one, so the removal works.
            this.grdAction.RowFormatting += new DataGridViewRowFormatingEventHandler(grdAction_RowFormatting);
        }

        /// <summary>
        /// removes event handlers required
        /// by export action grid control.
        /// </summary>
        private void RemoveEventHandlers()
        {
            this.grdAction.RowFormatting -= new DataGridViewRowFormatingEventHandler(grdAction_RowFormatting);
        }

        /// <summary>
        /// event handler associated to grid row formatting
        /// event. It aims to format the grid row according
        /// to specific conditions.
        /// </summary>
        /// <param name="sender">
        /// object raising event.
        /// </param>
        /// <param name="e">
        /// event arguments with additional
        /// information about event.
        /// </param>
        private void grdAction_RowFormatting(object sender, DataGridViewRowFormatingEventArgs e)
        {
            DataGridViewRow gridrow = this.grdAction.Rows[e.RowIndex];
            if (gridrow != null)
            {
                ExportImportAction action = (gridrow.DataBoundItem as ExportImportAction);
                // Only four states change the style; any other state leaves the row's
                // DefaultCellStyle as it was. Completed changes the font, not the colour.
                switch (action.State)
                {
                    case ActionState.Error:
                        gridrow.DefaultCellStyle.ForeColor = Color.Red;
                        break;
                    case ActionState.Warning:
                        gridrow.DefaultCellStyle.ForeColor = Color.Orange;
                        break;
                    case ActionState.Added:
                        gridrow.DefaultCellStyle.ForeColor = Color.Purple;
                        break;
                    case ActionState.Completed:
                        // The font is built lazily from the grid's current font, so it follows
                        // whatever font the grid has when the first completed row is formatted.
                        if (this.boldFont == null)
                        {
                            this.boldFont = new Font(this.grdAction.Font, FontStyle.Bold);
                        }
                        gridrow.DefaultCellStyle.Font = this.boldFont;
                        break;
                }
            }
        }

        /// <summary>
        /// async binding list associated
        /// with grid component. it uses
        /// background thread to fill the
        /// content.
        /// </summary>
        internal AsyncBindingList<ExportImportAction> CreateSource()
        {
            // The list is built around the grid and set as its DataSource, so items that callers
            // add to the returned list show up as rows.
            AsyncBindingList<ExportImportAction> source = new AsyncBindingList<ExportImportAction>(this.grdAction);
            this.grdAction.DataSource = source;
            return source;
        }

        /// <summary>
        /// set the selected record in grid component.
        /// </summary>
        internal ExportImportAction SelectedRecord 
        {
            // Setter only. It takes the first row whose bound action Id equals value.Id; if no row
            // matches, the current cell and selection stay unchanged.
            set { 
       
                DataGridViewRow row = this.grdAction.Rows.Cast<DataGridViewRow>().FirstOrDefault(
                    r => (r.DataBoundItem as ExportImportAction).Id.Equals(value.Id));
                if (row != null)
                {
                    // Moving the current cell to the row's first cell makes it the active row;
                    // with FullRowSelect the whole row is then highlighted.
                    this.grdAction.CurrentCell = row.Cells[0];
                    row.Selected = true;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached before the grid and components are disposed.
                this.RemoveEventHandlers();
                if (this.boldFont != null)
                {
                    // The field is set to null after disposing so that a second Dispose call skips
                    // the font.
                    this.boldFont.Dispose();
                    this.boldFont = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is always called, whether disposing is true or false.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grdAction = new QualetecDataGridView();
            this.Action = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdAction)).BeginInit();
            this.SuspendLayout();
            // 
            // grdAction
            // 
            this.grdAction.AllowUserToAddRows = false;
            this.grdAction.AutoGenerateColumn = false;
            this.grdAction.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grdAction.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdAction.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Action,
            this.Description});
            this.grdAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAction.EnabledSort = false;
            this.grdAction.Location = new System.Drawing.Point(0, 0);
            this.grdAction.Name = "grdAction";
            this.grdAction.RowHeadersVisible = false;
            this.grdAction.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdAction.Size = new System.Drawing.Size(630, 348);
            this.grdAction.TabIndex = 2;
            // 
            // Action
            // 
            this.Action.DataPropertyName = "Action";
            this.Action.HeaderText = "Action";
            this.Action.Name = "Action";
            this.Action.ReadOnly = true;
            // 
            // Description
            // 
            this.Description.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Description.DataPropertyName = "Description";
            this.Description.HeaderText = "Description";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // ActionGrid
            // 
            this.AllowAdd = false;
            this.AllowDelete = false;
            this.AllowEdit = false;
            this.AllowView = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdAction);
            this.DisplayAddButton = false;
            this.DisplayButtons = false;
            this.DisplayCloseButton = false;
            this.DisplayDeleteButton = false;
            this.DisplayEditButton = false;
            this.DisplayFooter = false;
            this.DisplayViewButton = false;
            this.Name = "ActionGrid";
            this.Controls.SetChildIndex(this.grdAction, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grdAction)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
