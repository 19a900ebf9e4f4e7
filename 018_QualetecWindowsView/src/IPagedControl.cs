/*
 * Describes paging for a grid: the control raises LoadData with pagination arguments and reports
 * its sort, while the owner sets page size and total records.
 */
using Qualetec.Windows.Controls.Grid;
using System;
namespace Qualetec.Windows.View
{
    public interface IPagedControl 
    {
        event EventHandler<PaginationEventArgs> LoadData;

        System.Windows.Forms.SortOrder SortOrder { get;}

        string SortedMember { get;}

        int PageSize { set; }

        int TotalRecords { set;}

        bool SupportPagination { get; set; }

        void ResetPaging();
    }
}
