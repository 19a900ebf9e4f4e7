/*
 * Provides a search window that shows modal messages, keeps its caption as a settable title, and
 * carries a record identifier and record type for callers. Named custom values are answered by
 * raising an event and returning what its handlers fill in. Callers using only the form-handler
 * interface reach this form's own child controls and closing event. The control-provider
 * collection is created on first use and then kept.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Qualetec.Windows.Args;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.ControlProvider;
using Qualetec.Windows.Plugins.Dialogs;
using Qualetec.Windows.Plugins.Interfaces;

#endregion

namespace Qualetec.Windows.Forms
{
    [ComVisible(true)]
    public class QualetecSearchForm
        : QualetecForm
        ,ISearchView
        , IFormHandler
        , ISuspendEvents
        , ICustomPropertyHandler
        , ICustomActionHandler
    {
        public QualetecSearchForm()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Reads and writes the window caption, so this property and HeaderText change the same
        /// value.
        /// </summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        public FormMode FormMode { get; set; }

        #endregion

        #region Methods

        public override void PrepareView()
        {
            base.PrepareView();
        }

        public override void FinalizeView()
        {
            base.FinalizeView();
        }

        public void CloseForm()
        {
            Close();
        }

        public virtual event ButtonClickEventHandler OnButtonClick;

        /// <summary>
        /// Blocks until the user dismisses the box; the pressed button is not passed back to the
        /// caller.
        /// </summary>
        public void ShowMessage(string message, string caption, MessageBoxButtons msgBoxButton, MessageBoxIcon msgBoxIcon)
        {
            MessageBox.Show(message, caption, msgBoxButton, msgBoxIcon);
        }

        public virtual void HeaderText(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Hidden from the property grid and never written into designer-generated code, so it can
        /// only be set at run time.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid UniqueId { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RecordTypeID { get; set; }

        #endregion

        private ControlProviders _controlProviders;

        /// <summary>
        /// Created on the first read and the same instance is returned afterwards, so all callers
        /// share one collection per form.
        /// </summary>
        public ControlProviders ControlProviders
        {
            get { return _controlProviders ?? (_controlProviders = new ControlProviders()); }
        }

        public event EventHandler FormControlChanged;

        public event EventHandler RefreshRequired;

        #region ISuspendEvents Members

        public void SuspendEvents()
        {
            throw new NotImplementedException();
        }

        public void ResumeEvents()
        {
            throw new NotImplementedException();
        }

        public bool IsEventsSuspended
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region ICustomPropertyHandler Members

        public event Action<CustomPropertyEventArgs> GetingCustomProperty;

        /// <summary>
        /// Every handler receives the same args object, so with several subscribers the last one to
        /// set Value wins. With none, the args come back as constructed, and the null check stops
        /// the call from throwing.
        /// </summary>
        public object CustomProperty(string propertyName)
        {
            var args = new CustomPropertyEventArgs { PropertyName = propertyName };
            if (GetingCustomProperty != null)
                GetingCustomProperty(args);
            return args.Value;
        }

        #endregion

        #region ICustomActionHandler Members

        public void CustomAction(string sActionName)
        {
            throw new NotImplementedException();
        }

        public void CustomAction(string sActionName, DialogProperties oProperties)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Hidden Methods

        /// <summary>
        /// Returns the form's own collection, so code holding only the interface works on the real
        /// child controls.
        /// </summary>
        System.Windows.Forms.Control.ControlCollection IFormHandler.Controls
        {
            get
            {
                return Controls;
            }
        }

        /// <summary>
        /// Forwards subscriptions to the form's own closing event, so a handler added through the
        /// interface fires when this form closes and can be removed the same way.
        /// </summary>
        event FormClosingEventHandler IFormHandler.FormClosing
        {
            add
            {
                FormClosing += value;
            }
            remove
            {
                FormClosing -= value;
            }
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container only when called from Dispose rather than a finalizer,
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Name = "QualetecSearchForm";
            this.Padding = new System.Windows.Forms.Padding(10, 2, 10, 10);
            this.Text = "QualetecSearchForm";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
