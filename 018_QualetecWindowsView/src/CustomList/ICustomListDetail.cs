namespace Qualetec.Windows.View.CustomList
{
    using Qualetec.Windows.Interfaces;
    using System;
    using System.ComponentModel;

    public interface ICustomListDetail : IControlDataBinding
    {
        event EventHandler Disposed;
        
        event EventHandler DataChanged;

        event EventHandler Cancel;

        event EventHandler Cancelled;

        event EventHandler Save;

        event EventHandler Saved;

        [DataObjectField(false)]
        int CustomLisTypeId { get; set; }

        [DataObjectField(false)]
        string Description { get; set; }

        [DataObjectField(false)]
        bool IsSystem { get; set; }

        /// <summary>
        /// Gets or sets the allow save.
        /// </summary>
        /// <value>The allow save.</value>
        bool AllowSave { get; set; }

        /// <summary>
        /// Sets the allow cancle.
        /// </summary>
        /// <value>The allow cancle.</value>
        bool AllowCancle { set; }

        /// <summary>
        /// Sets a value indicating whether [allow edit].
        /// </summary>
        /// <value><c>true</c> if [allow edit]; otherwise, <c>false</c>.</value>
        bool AllowEdit { set; }
        
        bool IsValid();

        void RaiseCancelled();

        void RaiseSaved();

        void NotifyCommit();
    }
}
