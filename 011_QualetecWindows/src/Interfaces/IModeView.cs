/*
 * Extends IView with a Guid identity, commit and close flags, tab pages, an IsValid check, Save
 * with an OnSave event, and close and commit notifications; NotifyClose gets the form's
 * FormClosingEventArgs.
 */
using System;
using System.Collections.Generic;
using Qualetec.Windows.Args;
using Qualetec.Windows.Presenter;
using System.Windows.Forms;

namespace Qualetec.Windows.Interfaces
{
    public interface IModeView : IView
    {
        #region Properties

        Guid UniqueId { get; set; }

        bool AllowCommit { get; set; }

        bool AllowClose { get; set; }

        List<TabPage> Pages { get; set; }

        #endregion Properties

        #region Methods

        bool IsValid();

        event SaveEventHandler OnSave;

        void Save();

        void NotifyClose(FormClosingEventArgs e);

        void NotifyCommit();

        #endregion Methods
    }
}
