#region Using directives

using System;
using System.Windows.Forms;
using Qualetec;
using Qualetec.Windows.Builder;
using Qualetec.Windows.Common.Database;
using Qualetec.Windows.Forms;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Manager;

#endregion

namespace Qualetec.Windows.Common.Manager
{
    /// <summary>
    /// This is a GenForm builder
    /// </summary>
    public abstract class AutoFormBuilder : FormBuilder
    {
        #region Constructors

        /// <summary>
        /// Used by inheriting classes to create a form builder
        /// </summary>
        /// <param name="formInfo">The form information</param>
        protected AutoFormBuilder(IFormInformation formInfo)
            : base(formInfo)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates an instance of the form described by formInfo
        /// </summary>
        public override void Create()
        {
            // create the form builder
            base.Create();

            // determine and set the form state
            //
            PrepareFormState();

            OnFormCreated();
        }

        /// <summary>
        /// Can overide this using the inheirting class to manage the control
        /// of the help file used within the system.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnShowHelpFile(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called once the form is created
        /// </summary>
        private void OnFormCreated()
        {
            // Always hooking to the shwohelpfile event regardless so that it can be 
            // control at some point via the inheriting class by overiding the method OnShowHelpFile
            //
            if (Form != null)
            {
                HookHelpFile();
            }
        }

        /// <summary>
        /// Hook the help file
        /// </summary>
        private void HookHelpFile()
        {
            Form.ShowHelpFile += Form_ShowHelpFile;
        }

        /// <summary>
        /// UnHook the help file
        /// </summary>
        private void UnHookHelpFile()
        {
            Form.ShowHelpFile -= Form_ShowHelpFile;
        }

        /// <summary>
        /// Event handeler for the help file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_ShowHelpFile(Object sender, EventArgs e)
        {
            // Call the developer method to control the help file.
            //
            OnShowHelpFile((Object)sender, e);
        }

        /// <summary>
        /// Method used to prepare the window once manager has created the formbuilder
        /// </summary>
        private void PrepareFormState()
        {
            // ensures that window adhears to current window state
            //
            if (Form == null)
            {
                return;
            }

            FormState state = ApplicationSession.LoadFormState(Form.Name);
            if (state != null)
            {
                // the following causes the form located at (x,y) in sizeof(width, height) to be loaded.
                Form.Location = state.Bounds.Location;

                Form.Size = state.Bounds.Size;

                // restore back the last saved window state
                Form.WindowState = state.WindowState;

                OnFormSizeChanged();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // call base event method before saving the window state
            base.OnFormClosing(e);

            // check to see if we are closing for real
            if (!e.Cancel)
            {
                // update windows state and save to isolated storage
                SaveFormState();
            }
        }

        /// <summary>
        /// This method saves the window state of the containing window primarily called
        /// on form closing event.
        /// </summary>
        private void SaveFormState()
        {
            QualetecForm qualetecForm = Form;

            if (qualetecForm != null)
            {
                try
                {
                    // save the form state to the database
                    ApplicationSession.SaveFormState(new FormState
                    {
                        FormName = qualetecForm.Name,
                        Bounds = qualetecForm.IsMaximized ? qualetecForm.RestoreBounds : qualetecForm.Bounds,
                        WindowState = qualetecForm.IsMaximized ? FormWindowState.Maximized : qualetecForm.WindowState,
                        IsMaximized = qualetecForm.IsMaximized
                    });
                }
                catch (Exception)
                { }
            }
        }

        private void FormShowHelpFile()
        {
        
        }

        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
