/*
 * Prevalence commands on the session's FormStates. FormStateCommand stores a form's state under
 * its FormName, or copies Bounds and WindowState into the entry already there.
 * ResetFormStateCommand empties the dictionary.
 */
using System;
using Bamboo.Prevalence;
using System.Linq;

namespace Qualetec.Windows.Common.Database
{
    [Serializable]
    public class FormStateCommand : ICommand
    {

        private FormState _obj;

        public FormStateCommand(FormState obj)
        {
            _obj = obj;
        }

        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var session = system as ApplicationDataSession;
            // When an entry already exists it is updated in place, not replaced, so the stored
            // object and its IsMaximized value stay as they were.
            if (!session.FormStates.ContainsKey(_obj.FormName))
            {
                session.FormStates.Add(_obj.FormName, _obj);
            }
            else
            {
                UpdateFomrState(_obj, session.FormStates[_obj.FormName]);
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Copies only the window geometry and state from the new snapshot into the stored one.
        /// </summary>
        private void UpdateFomrState(FormState current, FormState existing)
        {
            existing.Bounds = current.Bounds;
            existing.WindowState = current.WindowState;
        }
    }


    [Serializable]
    public class ResetFormStateCommand : ICommand
    {
        #region ICommand Members

        object ICommand.Execute(object system)
        {
            var session = system as ApplicationDataSession;
            // Clear runs only when there are entries, and both paths return true.
            if (session.FormStates.Any())
            {
                session.FormStates.Clear();
            }

            return true;
        }

        #endregion
    }
}
