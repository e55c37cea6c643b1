/*
 * Reaches a spray report's work orders two ways: synchronously from an ISprayReport object, or
 * asynchronously from the report's Guid with an optional nullable cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;


namespace CropRecordsPCL.Models
{
	public interface ISprayReportRepository
	{
		List<ISprayReportWorkOrder> GetWorkOrders(ISprayReport sprayReport);
	}

	public interface ISprayReportWorkOrderAsyncRepository : IAsyncRepository<ISprayReportWorkOrder>
	{
		Task<IEnumerable<ISprayReportWorkOrder>> ForSprayReportAsync(Guid sprayReportId, CancellationToken? cancellationToken = null);
	}
}
