/*
 * The base of the add, edit, view and delete screens: a QualetecForm with a bottom button bar
 * holding the commit and close buttons. The commit button calls NotifyCommit, which raises OnSave
 * (NotifyType.Delete in delete mode, otherwise Save) for the presenter; the close button closes
 * the form. A change reported through Update(true) by the form's controls enables the commit
 * button in add and edit mode. IsValid runs every validator attached to a control on the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qualetec.Windows.Args;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Controls.Panel;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Plugins.Dialogs;
using Qualetec.Windows.Validator;

namespace Qualetec.Windows.Forms
{
    public class QualetecFormMode : QualetecForm, IModeView
    {
        private bool _eventsSuspended;

        public QualetecFormMode()
        {
            CommitButton = new QualetecButton { Name = "btnCommit", Text = "&Save", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            CloseButton = new QualetecButton { Name = "btnClose", Text = "&Close", Anchor = AnchorStyles.Top | AnchorStyles.Right };
            ButtonContainer = new QualetecPanel { Name = "pnlButtons", Dock = DockStyle.Bottom, Height = CommitButton.Height + 12 };
            CloseButton.Location = new Point(ButtonContainer.Width - CloseButton.Width - 6, 6);
            CommitButton.Location = new Point(CloseButton.Left - CommitButton.Width - 6, 6);
            ButtonContainer.Controls.Add(CommitButton);
            ButtonContainer.Controls.Add(CloseButton);
            Controls.Add(ButtonContainer);
            Pages = new List<TabPage>();

            CommitButton.Click += (s, e) => NotifyCommit();
            CloseButton.Click += (s, e) => Close();
        }

        public event Action<CustomPropertyEventArgs> GetingCustomProperty;

        public event SaveEventHandler OnSave;

        [Browsable(false)]
        public QualetecPanel ButtonContainer { get; private set; }

        [Browsable(false)]
        public QualetecButton CommitButton { get; private set; }

        [Browsable(false)]
        public QualetecButton CloseButton { get; private set; }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FormMode FormMode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid UniqueId { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowCommit
        {
            get { return CommitButton.Enabled; }
            set { CommitButton.Enabled = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowClose
        {
            get { return CloseButton.Enabled; }
            set { CloseButton.Enabled = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TabPage> Pages { get; set; }

        public override void Update(bool enabled)
        {
            base.Update(enabled);
            if (FormMode == FormMode.Add || FormMode == FormMode.Edit)
                AllowCommit = enabled;
        }

        public virtual bool IsValid()
        {
            return ValidatorBase.Validate(this);
        }

        /// <summary>
        /// True while the user's own save runs; a save the presenter makes itself (before a first line) is not one.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsCommitting { get; private set; }

        public virtual void Save()
        {
            if (OnSave == null)
                return;
            IsCommitting = true;
            try
            {
                OnSave(this, new SaveEventArgs(FormMode == FormMode.Delete ? NotifyType.Delete : NotifyType.Save));
            }
            finally
            {
                IsCommitting = false;
            }
        }

        public virtual void NotifyCommit()
        {
            Save();
        }

        /// <summary>
        /// Called as the form closes; a subclass may cancel the close or act on it here.
        /// </summary>
        public virtual void NotifyClose(FormClosingEventArgs e)
        {
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            NotifyClose(e);
            base.OnFormClosing(e);
        }

        public object CustomProperty(string propertyName)
        {
            var args = new CustomPropertyEventArgs { PropertyName = propertyName };
            if (GetingCustomProperty != null)
                GetingCustomProperty(args);
            return args.Value;
        }

        /// <summary>
        /// Named actions a subclass carries out; the base form knows none.
        /// </summary>
        public virtual void CustomAction(string sActionName)
        {
        }

        public virtual void CustomAction(string sActionName, DialogProperties oProperties)
        {
        }

        public void SuspendEvents()
        {
            _eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            _eventsSuspended = false;
        }

        public bool IsEventsSuspended
        {
            get { return _eventsSuspended; }
        }
    }
}
