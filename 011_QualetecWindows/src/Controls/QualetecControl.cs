/*
 * Base user control that marks itself dirty and notifies its hosting form when its content
 * changes. Changes made between BeginDataBinding and EndDataBinding are ignored.
 */
#region

using System.ComponentModel;
using System.Windows.Forms;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;

#endregion

namespace Qualetec.Windows.Controls
{
    public class QualetecControl
        : UserControl
        , IControlDataBinding
    {
        private bool _dataBinding;

        private QualetecForm _parentForm;
        public QualetecControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the hosting form on every read. It returns null when the control is not yet on
        /// a form and throws if the host is not a QualetecForm.
        /// </summary>
        public QualetecForm ParentForm
        {
            get
            {
                _parentForm = (QualetecForm)FindForm();
                return _parentForm;
            }
        }

        private bool _isDirty;

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        protected bool IsDataBinding
        {
            get { return _dataBinding; }
        }

        /// <summary>
        /// A single flag rather than a counter, so the first EndDataBinding ends all nested begin
        /// calls.
        /// </summary>
        public virtual void BeginDataBinding()
        {
            _dataBinding = true;
        }

        public virtual void EndDataBinding()
        {
            _dataBinding = false;
        }

        /// <summary>
        /// Changes made while binding, or before the control sits on a form, are ignored and leave
        /// IsDirty as it was. IsDirty is only cleared through its setter.
        /// </summary>
        protected virtual void NotifyChanged()
        {
            if (ParentForm != null && !_dataBinding)
            {
                _isDirty = true;
                ParentForm.Update(true);
            }
        }

        public virtual void Setup()
        {

        }

        #region Designer

        private System.ComponentModel.IContainer components = null;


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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
