using System.Windows.Forms;
using System;

using System.ComponentModel;
namespace Qualetec.Windows.Controls.Button
{
    public class QualetecButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public event ButtonClickEventHandler ButtonClick;

        /// <summary>
        /// Constructors 
        /// </summary>
        public QualetecButton()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        private void QualetecButton_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }

        ButtonType _buttonType;

        public ButtonType ButtonType
        {
            get { return _buttonType; }
            set { _buttonType = value; }
        }

        public override string Text
        {
            get
            {
                string text = string.Empty;

                ControlHelper.SynchronizeContext(delegate(object d)
                {
                    text = base.Text;
                }, null);

                return text;
            }
            set
            {
                ControlHelper.SynchronizeContext(delegate(object text)
                {
                    base.Text = text as string;
                }, value);

            }
        }

        public new bool Enabled
        {
            get
            {
                bool enabled = true;

                ControlHelper.SynchronizeContext(delegate(object d)
                {
                    enabled = base.Enabled;
                }, null);

                return enabled;
            }
            set
            {
                ControlHelper.SynchronizeContext(delegate(object enabled)
                {
                    base.Enabled = (bool)enabled;
                }, value);
            }
        }

        public new bool Visible
        {
            get
            {
                bool visible = true;

                ControlHelper.SynchronizeContext(delegate(object d)
                {
                    visible = base.Visible;
                }, null);

                return visible;
            }
            set
            {
                ControlHelper.SynchronizeContext(delegate(object visible)
                {
                    base.Visible = (bool)visible;
                }, value);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            ButtonClickEventHandler buttonClickEvent = this.ButtonClick;
            
            if (buttonClickEvent != null)
            {
                buttonClickEvent(this, this._buttonType, e);
            }
            
            base.OnClick(e);
        }


        /// <summary>
        /// This method is intended for IDisposable methods that could be called from within a finalizer,
        /// but have no unmanaged resources of their own. If the call comes from the finalizer, there is no
        /// need to spend any more time cleaning up managed resources because if any of those actually
        /// contain unmanaged resources, they will clean up after themselves when their finalizer is called.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // QualetecButton
            // 
            this.components = new System.ComponentModel.Container();
        }
        #endregion

    }
}
