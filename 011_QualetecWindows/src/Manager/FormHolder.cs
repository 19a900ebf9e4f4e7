/*
 * Tracks, for each record key, which search, edit, view, delete and select forms are open. It
 * refuses to open an edit, view or delete form for a record that already has a conflicting form
 * open. Callers register a form in the matching dictionary when they open it and unregister it
 * when it closes; the IsOkToShow checks read those maps. A refused check brings the open form to
 * the front and raises DisplayMessage with a formatted explanation, and showing that message is
 * left to subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Qualetec.Windows.Manager
{
    public delegate void MessageHandler(Message message);

    public abstract class FormHolder
    {
        /// <summary>
        /// The placeholders take the requested mode, the form name and the mode already open; for
        /// example edit, Customer and view give "You cannot edit the Customer, because you are
        /// viewing it."
        /// </summary>
        string REASONMESSAGE = "You cannot {0} the {1}, because you are {2}ing it.";
        string REASONTITLE = "Cannot {0} {1}";
        string TITLEMESSAGE = string.Empty;
        string BODYMESSAGE = string.Empty;

        string formName = string.Empty;

        public string NOPRIVILEGE = "You do not have sufficient privilege to {0} {1}";
        public string PRIVILEGEMESSAGE = string.Empty;

        private Dictionary<Guid, Form> _searchForm;
        /// <summary>
        /// Each dictionary is created on first access, so this getter and its siblings never return
        /// null.
        /// </summary>
        public Dictionary<Guid, Form> SearchForm
        {
            get
            {
                if (_searchForm == null)
                    _searchForm = new Dictionary<Guid, Form>();

                return _searchForm;
            }
        }

        private Dictionary<Guid, Form> _editForm;
        public Dictionary<Guid, Form> EditForm
        {
            get
            {
                if (_editForm == null)
                    _editForm = new Dictionary<Guid, Form>();

                return _editForm;
            }
        }

        private Dictionary<Guid, Form> _viewForm;
        public Dictionary<Guid, Form> ViewForm
        {
            get
            {
                if (_viewForm == null)
                    _viewForm = new Dictionary<Guid, Form>();

                return _viewForm;
            }
        }

        private Dictionary<Guid, Form> _deleteForm;
        public Dictionary<Guid, Form> DeleteForm
        {
            get
            {
                if (_deleteForm == null)
                    _deleteForm = new Dictionary<Guid, Form>();

                return _deleteForm;
            }
        }

        private Dictionary<Guid, Form> _selectForm;
        public Dictionary<Guid, Form> SelectForm
        {
            get
            {
                if (_selectForm == null)
                    _selectForm = new Dictionary<Guid, Form>();

                return _selectForm;
            }
        }

        /// <summary>
        /// Raised only when a show check fails; with no subscriber, a refusal is silent.
        /// </summary>
        public event MessageHandler DisplayMessage;
        public Guid Key { get; protected set; }


        public FormHolder(Guid key)
        {
            this.Key = key;
        }

        /// <summary>
        /// Edit is refused if the record is open for delete or for view. The view check runs only
        /// if the delete check passed, so at most one message is raised. An edit form already open
        /// for the key does not block this check.
        /// </summary>
        public virtual bool IsOkToShowEditForm(Guid key)
        {
            bool ok = false;
            ok = IsOkToShowForm(DeleteForm, key, FormName, "edit", "delete");

            if( ok )
                ok = IsOkToShowForm(ViewForm, key, FormName, "edit", "view");

            return ok;
        }

        /// <summary>
        /// Delete is refused if the record is open for edit or for view, checked in that order.
        /// </summary>
        public virtual bool IsOkToShowDeleteForm(Guid key)
        {
            bool ok = false;
            ok = IsOkToShowForm(EditForm, key, FormName, "delete", "edit");

            if (ok)
                ok = IsOkToShowForm(ViewForm, key, FormName, "delete", "view");

            return ok;
        }

        /// <summary>
        /// View is refused if the record is open for delete or for edit; a second view of the same
        /// record is allowed.
        /// </summary>
        public virtual bool IsOkToShowViewForm(Guid key)
        {
            bool ok = false;
            ok = IsOkToShowForm(DeleteForm, key, FormName, "view", "delete");

            if (ok)
                ok = IsOkToShowForm(EditForm, key, FormName, "view", "edit");

            return ok;
        }

        public virtual bool IsOkToShowAddForm()
        {
            return true;
        }

        /// <summary>
        /// Guid.Empty is treated as no record and always reports not running, even if a form is
        /// registered under it.
        /// </summary>
        public virtual bool IsCurrentlyRunning(Dictionary<Guid,Form> dictionary, Guid key)
        {
            if (key != Guid.Empty)
            {
                return dictionary.ContainsKey(key);
            }

            return false;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so a caller has to
        /// unregister the old form or check IsCurrentlyRunning first.
        /// </summary>
        public virtual void RegisterForm(Dictionary<Guid, Form> dictionary, Guid key, Form form)
        {
            dictionary.Add(key, form);
        }

        /// <summary>
        /// A missing key is ignored, so unregistering twice does nothing extra.
        /// </summary>
        public virtual void UnRegisterForm(Dictionary<Guid, Form> dictionary, Guid key)
        {
            if (dictionary.ContainsKey(key))
                dictionary.Remove(key);
        }

        public virtual void ActivateForm(Dictionary<Guid, Form> dictionary, Guid key)
        {
            if (dictionary.ContainsKey(key))
                dictionary[key].Activate();
        }

        /// <summary>
        /// Returns true when currentForm is null or has no entry for uniqueID. On a hit it stores
        /// the formatted texts, activates the open form and raises DisplayMessage.
        /// </summary>
        public bool IsOkToShowForm(Dictionary<Guid, Form> currentForm, Guid uniqueID, string formName, string formMode, string reasonMode)
        {
            bool isOk = true;

            if (currentForm != null)
            {
                if (currentForm.ContainsKey(uniqueID))
                {
                    isOk = false;
                    BODYMESSAGE = string.Format(REASONMESSAGE, formMode, formName, reasonMode);
                    TITLEMESSAGE = string.Format(REASONTITLE, formMode, formName);
                    currentForm[uniqueID].Activate();
                }
            }

            if (!isOk)
                MessageShow(BODYMESSAGE, TITLEMESSAGE);

            return isOk;
        }

        /// <summary>
        /// The parameter names hide the fields with the same names, so the values passed in are the
        /// ones sent.
        /// </summary>
        protected void MessageShow (String BODYMESSAGE, string TITLEMESSAGE)
        {
            if (DisplayMessage != null)
                DisplayMessage(new Message(BODYMESSAGE, TITLEMESSAGE));
        }

        public string FormName { get; set; }

    }

    /// <summary>
    /// Fixed pair of texts carried by DisplayMessage; ToString returns only the body.
    /// </summary>
    public class Message
    {
        string bodyMessage = string.Empty;
        string titleMessage = string.Empty;

        public Message (string bodyMessage, string titleMessage)
        {
            this.bodyMessage = bodyMessage;
            this.titleMessage = titleMessage;
        }

        public string Body { get { return bodyMessage; } }
        public string Title { get { return titleMessage; } }

        public override string ToString()
        {
            return bodyMessage;
        }
    }
}
