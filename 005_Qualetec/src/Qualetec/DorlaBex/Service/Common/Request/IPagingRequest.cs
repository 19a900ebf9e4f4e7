/*
 * Lets any request carry its Paging settings through one property.
 */
using System.Dynamic;
using System.Linq.Dynamic;

namespace Qualetec.DorlaBex.Service.Common.Request
{
    public interface IPagingRequest
	{
        Paging Paging { get; set; }	
	}
}
