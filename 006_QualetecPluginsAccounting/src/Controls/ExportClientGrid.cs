/*
 * Lists customers in a grid with a tick checkbox column bound to Ticked and read-only code, name,
 * phone, mobile and address columns. A separate header checkbox sets every row's tick to its own
 * state. Setup gives the inner grid to the base class as GridResult and attaches the checkbox
 * handler before base.Setup runs; Dispose detaches the handler again. TickedCustomers reads each
 * row's tick cell to return the bound customers, UntickCustomers clears the ticked rows, and
 * CreateSource binds a new AsyncBindingList to the grid and returns it.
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
using Qualetec.DorlaBex.Service.Common.DTO;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// grid implementation to display list of customers
    /// to be exported.
    /// </summary>
    public class ExportClientGrid : QualetecGrid
    {
        /// <summary>
        /// enable this flag when grid is
        /// begining value changed event.
        /// </summary>
        private bool _beginEditing;

        private System.ComponentModel.IContainer components;
        private QualetecDataGridView grdCustomer;
        private System.Windows.Forms.CheckBox chkTick;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Tick;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PhoneWork;
        private System.Windows.Forms.DataGridViewTextBoxColumn Moible;
        private System.Windows.Forms.DataGridViewTextBoxColumn Address;

        public ExportClientGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Custom setup embeds grid view.
        /// </summary>
        public override void Setup()
        {
            // Unlike ActionGrid, the handler is attached here before base.Setup runs.
            this.GridResult = this.grdCustomer;
            this.AddEventHandlers();
            base.Setup();
        }

        [Browsable(false)]
        public IEnumerable<Customer> TickedCustomers
        {
            get {
                // The query is deferred, so each enumeration re-reads the rows and reflects the
                // ticks as they are at that moment, not when the property was read.
                return ((DataGridView)this.GridResult).Rows.Cast<DataGridViewRow>().Where(r => (bool)r.Cells[this.Tick.Index].Value).
                    Select(r => r.DataBoundItem as Customer);
            }
        }

        /// <summary>
        /// Uncheck all customers in grid.
        /// </summary>
        public void UntickCustomers()
        {
            // With no rows the loop is skipped entirely.
            if (grdCustomer.Rows.Count > 0)
            {
                // Only cells whose value equals true are written to; rows that are already
                // unticked are not touched.
                foreach (DataGridViewRow record in grdCustomer.Rows.Cast<DataGridViewRow>().Where(r =>
                    r.Cells[this.Tick.Name].Value.Equals(true)))
                {
                    record.Cells[this.Tick.Name].Value = false;
                }
            }
        }

        /// <summary>
        /// Create binding list source used by 
        /// this grid.
        /// </summary>
        internal AsyncBindingList<Customer> CreateSource()
        {
            AsyncBindingList<Customer> source = new AsyncBindingList<Customer>(this.grdCustomer);
            this.grdCustomer.DataSource = source;
            return source;
        }

        /// <summary>
        /// Add evennt handlers to grid to
        /// allow tick and unitck all.
        /// </summary>
        private void AddEventHandlers()
        {
            // The header checkbox is not two-way: unticking rows one by one does not change it.
            this.chkTick.CheckStateChanged += new EventHandler(chkTick_CheckStateChanged);
        }

        /// <summary>
        /// Remove event handlers to prevent tick and unint all.
        /// </summary>
        private void RemoveEventHandlers()
        {
            this.chkTick.CheckStateChanged -= new EventHandler(chkTick_CheckStateChanged);
        }

        private void chkTick_CheckStateChanged(object sender, EventArgs e)
        {
            this.TickAllValueChanged();
        }

        /// <summary>
        /// Method responsible for
        /// begin the value changed event.
        /// </summary>
        private void TickAllValueChanged()
        {
            try
            {
                // The flag is raised before the rows are changed, so it covers every cell write in
                // OnAllTickValueChanged.
                _beginEditing = true;
                OnAllTickValueChanged();
            }
            finally
            {
                _beginEditing = false;
            }
        }

        /// <summary>
        /// Method responsible for performing a changed
        /// logic in grid.
        /// </summary>
        private void OnAllTickValueChanged()
        {
            if (this.grdCustomer.Rows.Count > 0)
            {
                foreach (DataGridViewRow record in this.grdCustomer.Rows)
                {
                    // Every row gets the header checkbox's state, whatever its current tick; for
                    // example, checking the header ticks all rows, and unchecking it clears them
                    // all.
                    record.Cells[this.Tick.Name].Value = this.chkTick.Checked;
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
                // The checkbox handler is detached before the components are disposed.
                this.RemoveEventHandlers();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.grdCustomer = new QualetecDataGridView();
            this.chkTick = new System.Windows.Forms.CheckBox();
            this.Tick = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ClientCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PhoneWork = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Moible = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomer)).BeginInit();
            this.SuspendLayout();
            // 
            // grdCustomer
            // 
            this.grdCustomer.AllowUserToAddRows = false;
            this.grdCustomer.AllowUserToDeleteRows = false;
            this.grdCustomer.AutoGenerateColumn = false;
            this.grdCustomer.BackgroundColor = System.Drawing.SystemColors.Window;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdCustomer.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.grdCustomer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCustomer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Tick,
            this.ClientCode,
            this.ClientName,
            this.PhoneWork,
            this.Moible,
            this.Address});
            this.grdCustomer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCustomer.EnabledSort = false;
            this.grdCustomer.Location = new System.Drawing.Point(0, 0);
            this.grdCustomer.Name = "grdCustomer";
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdCustomer.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.grdCustomer.RowHeadersVisible = false;
            this.grdCustomer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdCustomer.Size = new System.Drawing.Size(544, 301);
            this.grdCustomer.TabIndex = 2;
            // 
            // chkTick
            // 
            this.chkTick.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.chkTick.AutoSize = true;
            this.chkTick.Location = new System.Drawing.Point(10, 4);
            this.chkTick.Name = "chkTick";
            this.chkTick.Size = new System.Drawing.Size(15, 14);
            this.chkTick.TabIndex = 4;
            this.chkTick.ThreeState = false;
            this.chkTick.UseVisualStyleBackColor = true;
            // 
            // Tick
            // 
            this.Tick.DataPropertyName = "Ticked";
            this.Tick.FalseValue = "false";
            this.Tick.HeaderText = "";
            this.Tick.Name = "Tick";
            this.Tick.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Tick.TrueValue = "true";
            this.Tick.Width = 30;
            // 
            // ClientCode
            // 
            this.ClientCode.DataPropertyName = "CustomerCode";
            this.ClientCode.HeaderText = "Code";
            this.ClientCode.Name = "ClientCode";
            this.ClientCode.ReadOnly = true;
            this.ClientCode.Width = 130;
            // 
            // ClientName
            // 
            this.ClientName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ClientName.DataPropertyName = "CustomerName";
            this.ClientName.HeaderText = "Name";
            this.ClientName.Name = "ClientName";
            this.ClientName.ReadOnly = true;
            // 
            // PhoneWork
            // 
            this.PhoneWork.DataPropertyName = "PhoneWork";
            this.PhoneWork.HeaderText = "Phone";
            this.PhoneWork.Name = "PhoneWork";
            this.PhoneWork.ReadOnly = true;
            // 
            // Moible
            // 
            this.Moible.DataPropertyName = "Mobile";
            this.Moible.HeaderText = "Mobile";
            this.Moible.Name = "Moible";
            this.Moible.ReadOnly = true;
            // 
            // Address
            // 
            this.Address.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Address.DataPropertyName = "PhysicalAddress";
            this.Address.HeaderText = "Address";
            this.Address.Name = "Address";
            this.Address.ReadOnly = true;
            // 
            // ExportClientGrid
            // 
            this.AllowAdd = false;
            this.AllowDelete = false;
            this.AllowEdit = false;
            this.AllowView = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkTick);
            this.Controls.Add(this.grdCustomer);
            this.DisplayAddButton = false;
            this.DisplayButtons = false;
            this.DisplayCloseButton = false;
            this.DisplayDeleteButton = false;
            this.DisplayEditButton = false;
            this.DisplayFooter = false;
            this.DisplayViewButton = false;
            this.Name = "ExportClientGrid";
            this.Size = new System.Drawing.Size(544, 301);
            this.Controls.SetChildIndex(this.grdCustomer, 0);
            this.Controls.SetChildIndex(this.chkTick, 0);
            ((System.ComponentModel.ISupportInitialize)(this.grdCustomer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
