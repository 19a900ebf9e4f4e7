/*
 * Holds the paging state for a grid and turns first, previous, next and last clicks into LoadData
 * requests for the host to serve. Every request reuses one shared PaginationEventArgs, which
 * carries the page size plus the page and sort values copied in just before the event is raised.
 * The host must set PageSize and Total before the label or page limits mean anything, because the
 * page count is derived from both. After each move the "page/total" label is refreshed once the
 * host's handler has returned.
 */
using System;
using System.Windows.Forms;
using Qualetec.Windows.Controls.Button;
using System.ComponentModel;

namespace Qualetec.Windows.Controls.Grid
{
    public partial class PaginationControl : UserControl
    {
        public event EventHandler<PaginationEventArgs> LoadData;
        /// <summary>
        /// One shared instance is mutated and passed on every LoadData raise, and it is also where
        /// PageSize is stored.
        /// </summary>
        private PaginationEventArgs pageArgs;
        private int _totalRecords;

        public PaginationControl()
        {
            InitializeComponent();
            // The args must exist before anything reads PageSize, since that property reads and
            // writes the args.
            pageArgs = new PaginationEventArgs(0, 0);
            CurrentPage = 1;

        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageSize
        {
            get
            {
                return pageArgs.PageSize;
            }
            set
            {
                pageArgs.PageSize = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CurrentPage { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Total
        {
            set
            {
                _totalRecords = value;
                // When the new total leaves fewer pages than the current one, the page falls back
                // to 1, or to 0 if there are no pages. For example, with a page size of 10, a
                // total of 15 gives 2 pages, so page 3 becomes 1.
                if (CurrentPage > GetTotalPage()) CurrentPage = GetTotalPage() == 0 ? 0 : 1;
                UpdatePagePosition();
            }
        }


        private SortOrder _sortOrder;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SortedMember
        {
            get;
            set;
        }


        protected override void OnLoad(EventArgs e)
        {
            // Button handlers are attached when the control loads, not in the constructor, so
            // clicks before loading do nothing.
            AddEventHandlers();
            base.OnLoad(e);
        }

        private void AddEventHandlers()
        {
            btnFirst.ButtonClick += new ButtonClickEventHandler(BtnFirst_ButtonClick);
            btnPrev.ButtonClick += new ButtonClickEventHandler(btnPrev_ButtonClick);
            btnNext.ButtonClick += new ButtonClickEventHandler(btnNext_ButtonClick);
            btnLast.ButtonClick += new ButtonClickEventHandler(BtnLast_ButtonClick);
        }

        private void RemoveEventHandlers()
        {
            btnFirst.ButtonClick -= new ButtonClickEventHandler(BtnFirst_ButtonClick);
            btnPrev.ButtonClick -= new ButtonClickEventHandler(btnPrev_ButtonClick);
            btnNext.ButtonClick -= new ButtonClickEventHandler(btnNext_ButtonClick);
            btnLast.ButtonClick -= new ButtonClickEventHandler(BtnLast_ButtonClick);
        }

        private void btnPrev_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // On page 1 the click is ignored and no event is raised.
            if (!HasLessPage(CurrentPage)) return;
            CurrentPage--;

            // The current sort settings are copied in with the page so the host receives the page
            // and the sort together.
            pageArgs.Page = CurrentPage;
            pageArgs.SortOrder = SortOrder;
            pageArgs.SortedMember = SortedMember;
            if (LoadData != null)
                LoadData(sender, pageArgs);
            // The label is refreshed only after the host's handler has returned.
            UpdatePagePosition();
        }

        private void BtnFirst_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            if (!HasLessPage(CurrentPage)) return;
            CurrentPage = 1;

            pageArgs.Page = CurrentPage;
            pageArgs.SortOrder = SortOrder;
            pageArgs.SortedMember = SortedMember;
            if (LoadData != null)
                LoadData(sender, pageArgs);
            UpdatePagePosition();
        }

        private void btnNext_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            // On the last page, or when there are no pages, the click is ignored.
            if (!HasMorePage(CurrentPage)) return;
            CurrentPage++;

            pageArgs.Page = CurrentPage;
            pageArgs.SortOrder = SortOrder;
            pageArgs.SortedMember = SortedMember;
            if (LoadData != null)
                LoadData(sender, pageArgs);
            UpdatePagePosition();
        }

        private void BtnLast_ButtonClick(object sender, ButtonType buttonType, EventArgs e)
        {
            if (!HasMorePage(CurrentPage)) return;
            CurrentPage = GetTotalPage();

            pageArgs.Page = CurrentPage;
            pageArgs.SortOrder = SortOrder;
            pageArgs.SortedMember = SortedMember;
            if (LoadData != null)
                LoadData(sender, pageArgs);
            UpdatePagePosition();
        }

        internal void Sort()
        {
            OnSortOrderChanged(SortOrder, SortedMember);
        }

        /// <summary>
        /// Raises LoadData with this control as sender, and the page is left as it was last set in
        /// the args.
        /// </summary>
        private void OnSortOrderChanged(SortOrder sortOrder, string sortedMember)
        {
            pageArgs.SortOrder = sortOrder;
            pageArgs.SortedMember = sortedMember;

            if (LoadData != null)
                LoadData(this, pageArgs);
        }

        private PaginationEventArgs GetPreviousArgument()
        {
            return new PaginationEventArgs(CurrentPage--, PageSize);
        }

        private PaginationEventArgs GetNextArgument()
        {
            return new PaginationEventArgs(CurrentPage++, PageSize);
        }

        private bool HasMorePage(int page)
        {
            return page < GetTotalPage();
        }

        private bool HasLessPage(int page)
        {
            // Page 1 and below count as having no earlier page.
            return page > 1;
        }

        private void UpdatePagePosition()
        {
            // The label is left unchanged while no page size is set.
            if (PageSize == 0) return;
            ControlHelper.SynchronizeContext(delegate(object d)
        {
            // A current page of 0 is shown as 1 when pages exist, so "0/3" is shown as "1/3".
            lblPageCount.Text = string.Format("{0}/{1}",
                       CurrentPage == 0 && GetTotalPage() > 0 ? 1 : CurrentPage,
                       GetTotalPage());
        }, null);
        }

        private int GetTotalPage()
        {
            // The count rounds up, so 25 records at size 10 give 3 pages and 0 records give 0
            // pages.
            return (int)Math.Ceiling(_totalRecords / (double)PageSize);
        }

        internal void ResetPaging()
        {
            // Moves back to page 1 and updates the label without raising LoadData.
            CurrentPage = 1;
            UpdatePagePosition();
        }

    }
}
