using System.Drawing;
using System.Windows.Forms;
using Qualetec.Windows.Controls;
using Qualetec.Plugins.Accounting.Contracts;
using Qualetec.Plugins.Accounting.Controllers;

namespace Qualetec.Plugins.Accounting.Controls
{
    /// <summary>
    /// control implementation used for filtering and exporting invoice(s) to system.
    /// </summary>
    public class ExportInvoiceControl : QualetecControl, IExportControl
    {
        /// <summary>
        /// controller implementation
        /// that implements export invoice
        /// business logic.
        /// </summary>
        private ExportInvoiceController _controller;

        private System.ComponentModel.IContainer components;
        private FindInvoiceControl findInvoiceControl1;
        private ExportInvoiceGrid exportInvoiceGrid1;

        public ExportInvoiceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// property used to access search control.
        /// </summary>
        internal FindInvoiceControl SearchControl 
        {
            get { return this.findInvoiceControl1; }
        }

        /// <summary>
        /// property used to access grid view. This grid
        /// view will list multiple Qualetec invoice(s).
        /// </summary>
        internal ExportInvoiceGrid Grid
        {
            get { return this.exportInvoiceGrid1; }
        }

        /// <summary>
        /// over rides the base control setup
        /// method. it provides execution
        /// and UI setup for export invoice implementation.
        /// </summary>
        public override void Setup()
        {
            this.findInvoiceControl1.Setup();
            this.exportInvoiceGrid1.Setup();

            // create instance of controller.
            _controller = new ExportInvoiceController(this);

            // setup event handlers on export invoice control.
            this.AddEventHandlers();
            base.Setup();
        }

        /// <summary>
        /// adds required event handlers on export 
        /// invoice control.
        /// </summary>
        private void AddEventHandlers()
        {
        }

        /// <summary>
        /// removes event handlers added on export 
        /// invoice control.
        /// </summary>
        private void RemoveEventHandlers()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            this.findInvoiceControl1 = new FindInvoiceControl();
            this.exportInvoiceGrid1 = new ExportInvoiceGrid();
            this.SuspendLayout();
            // 
            // findInvoiceControl1
            // 
            this.findInvoiceControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.findInvoiceControl1.BackColor = System.Drawing.SystemColors.Window;
            this.findInvoiceControl1.IsDirty = false;
            this.findInvoiceControl1.Location = new System.Drawing.Point(6, 3);
            this.findInvoiceControl1.Name = "findInvoiceControl1";
            this.findInvoiceControl1.Size = new System.Drawing.Size(592, 139);
            this.findInvoiceControl1.TabIndex = 0;
            // 
            // exportInvoiceGrid1
            // 
            this.exportInvoiceGrid1.AllowAdd = false;
            this.exportInvoiceGrid1.AllowDelete = false;
            this.exportInvoiceGrid1.AllowEdit = false;
            this.exportInvoiceGrid1.AllowView = false;
            this.exportInvoiceGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exportInvoiceGrid1.DisplayAddButton = false;
            this.exportInvoiceGrid1.DisplayButtons = false;
            this.exportInvoiceGrid1.DisplayCloseButton = false;
            this.exportInvoiceGrid1.DisplayDeleteButton = false;
            this.exportInvoiceGrid1.DisplayEditButton = false;
            this.exportInvoiceGrid1.DisplayFooter = false;
            this.exportInvoiceGrid1.DisplayViewButton = false;
            this.exportInvoiceGrid1.Location = new System.Drawing.Point(6, 148);
            this.exportInvoiceGrid1.Name = "exportInvoiceGrid1";
            this.exportInvoiceGrid1.Size = new System.Drawing.Size(592, 258);
            this.exportInvoiceGrid1.TabIndex = 1;
            // 
            // ExportInvoiceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exportInvoiceGrid1);
            this.Controls.Add(this.findInvoiceControl1);
            this.Name = "ExportInvoiceControl";
            this.Size = new System.Drawing.Size(601, 409);
            this.ResumeLayout(false);
        }
    }
}
