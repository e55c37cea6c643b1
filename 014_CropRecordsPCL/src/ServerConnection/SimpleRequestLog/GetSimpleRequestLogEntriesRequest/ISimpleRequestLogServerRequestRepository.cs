/*
 * Fetches log entries for a request type and a company, farm and field Guid in one asynchronous
 * call.
 */
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection.SimpleRequestLog.GetSimpleRequestLogEntriesRequest
{
	public interface ISimpleRequestLogServerRequestRepository
	{
		Task<GetSimpleRequestLogEntriesResultDTO> GetSimpleRequestLogEntriesAsync(string requestType, Guid companyID,
			Guid farmID, Guid fieldID);
	}
}
