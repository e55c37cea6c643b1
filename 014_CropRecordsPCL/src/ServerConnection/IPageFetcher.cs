/*
 * Fetches one page of T items by index and size; the token allows the fetch to be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
	public interface IPageFetcher<T>
	{
		Task<PageResult<T>> FetchAsync(int pageIndex, int pageSize, CancellationToken ct);
	}
}
