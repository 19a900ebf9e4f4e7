/*
 * Lets a paged response report its total row count.
 */
namespace Qualetec.DorlaBex.Service.Common.Response
{
    public interface IPagingResponse
    {
        int TotalRows { get; set; }
    }
}
