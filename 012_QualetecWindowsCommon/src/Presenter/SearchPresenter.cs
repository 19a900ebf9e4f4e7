using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Qualetec.Observer;
using Qualetec.Windows.Args;
using Qualetec.Windows.Controls;
using Qualetec.Windows.Controls.Button;
using Qualetec.Windows.Interfaces;
using Qualetec.Windows.Presenter;

namespace Qualetec.Windows.Common.Presenter
{
    /// <summary>
    /// Base of the presenters of the search and select screens: it passes the view's button
    /// clicks to OnButtonClick (select, close, cancel and OK close the screen), and keeps a list
    /// in step with record changes published elsewhere, for the records that meet the screen's
    /// search criteria.
    /// </summary>
    public abstract class SearchPresenter<TView> : IPresenter<TView> where TView : ISearchView
    {
        private string _viewTextHeaderName;

        protected SearchPresenter(TView view)
        {
            View = view;
        }

        public TView View { get; private set; }

        public virtual event ExecuteItemHandler Executed;

        public virtual event ExecuteItemHandler<ItemExecuteEventArgs> ItemExecuted;

        public string ViewTextHeaderName
        {
            get { return _viewTextHeaderName; }
            set
            {
                _viewTextHeaderName = value;
                View.HeaderText(value);
            }
        }

        public virtual void PreparePresenter()
        {
            View.OnButtonClick += View_OnButtonClick;
            View.PrepareView();
            InitializeData();
        }

        public virtual void ViewClosing()
        {
        }

        protected virtual void InitializeData()
        {
        }

        protected virtual void OnButtonClick(object sender, ButtonType buttonType)
        {
            switch (buttonType)
            {
                case ButtonType.Select:
                case ButtonType.Close:
                case ButtonType.Cancel:
                case ButtonType.OK:
                    View.CloseForm();
                    break;
            }
        }

        /// <summary>
        /// The screen's search criteria; none by default.
        /// </summary>
        protected virtual Query BuildQuery()
        {
            return new Query();
        }

        /// <summary>
        /// Whether any of the records meets the screen's search criteria.
        /// </summary>
        public bool WithinTheCriteria<T>(IQueryable<T> records)
        {
            Query query = BuildQuery();
            return !query.Any() || records.Where(query.Translate(), query.Values()).Any();
        }

        public void SyncrhonizeList<T>(AsyncBindingList<T> list, IEnumerable<T> records, RecordState recordState, Action<T, T> updateExisting = null)
            where T : DorlaBex.Service.Common.DTO.DataTransferObject
        {
            list.SyncrhonizeList(records, recordState, updateExisting ?? Utilities.UpdateExistingRecord);
        }

        private void View_OnButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            OnButtonClick(sender, buttonType);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                View.OnButtonClick -= View_OnButtonClick;
                View.FinalizeView();
            }
        }
    }
}
