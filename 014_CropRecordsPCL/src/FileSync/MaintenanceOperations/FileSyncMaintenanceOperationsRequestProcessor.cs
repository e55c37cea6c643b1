/*
 * Routes one maintenance operation row to the handler named by its MaintenanceOperationType and
 * returns that handler's result row. The two repositories given to the constructor are passed
 * through, so each handler gets the one it needs. Unknown or empty types produce a result row with
 * an explanatory message instead of an exception.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.MaintenanceOperations
{
	public class FileSyncMaintenanceOperationsRequestProcessor
	{
		private readonly IFileSyncFileRepository _fileSyncFileRepository;
		private readonly IFileSyncTopicHistoryRepository _fileSyncTopicHistoryRepository;
		public FileSyncMaintenanceOperationsRequestProcessor(IFileSyncFileRepository fileSyncFileRepository, IFileSyncTopicHistoryRepository fileSyncTopicHistoryRepository)
		{
			_fileSyncFileRepository = fileSyncFileRepository;
			_fileSyncTopicHistoryRepository = fileSyncTopicHistoryRepository;
		}

		public async Task<SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO> processRequest(GetFileSyncMaintenanceOperationsResultRowDTO request)
		{
			// A null request yields null rather than a result row, so callers must expect a null
			// result.
			if (request == null)
				return null;

			// Only the empty string gets this message; a null type falls through to the default
			// case and is reported as not found with a blank name.
			if (request.MaintenanceOperationType == "")
				return new SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO() { FileSyncMaintenanceOperationID = request.FileSyncMaintenanceOperationID, OperationResults = "MaintenanceOperationType is not specified" };

			// String switch matching is exact and case-sensitive, so any variation in spelling or
			// case lands in the default case.
			switch (request.MaintenanceOperationType)
			{
				case "DeleteFileSyncFileByFileSyncFileID":
					return await DeleteFileSyncFileByFileSyncFileIDRequestProcessor
						.DeleteFileSyncFileByFileSyncFileID(request, _fileSyncFileRepository).ConfigureAwait(false);

				case "DeleteFileSyncFileByFileSyncTopicHistoryID":
					return await DeleteFileSyncFileByFileSyncTopicHistoryIDRequestProcessor
						.DeleteFileSyncFileByFileSyncTopicHistoryID(request, _fileSyncFileRepository).ConfigureAwait(false);

				case "DeleteFileSyncTopicHistoryByFileSyncTopicHistoryID":
					return await DeleteFileSyncTopicHistoryByFileSyncTopicHistoryIDRequestProcessor
						.DeleteFileSyncTopicHistoryByFileSyncTopicHistoryID(request, _fileSyncTopicHistoryRepository).ConfigureAwait(false);

				// The unrecognized type name is echoed in the message so the server side can see
				// what was sent.
				default:
					return new SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO() { FileSyncMaintenanceOperationID = request.FileSyncMaintenanceOperationID, OperationResults = $"MaintenanceOperationType {request.MaintenanceOperationType} was not found" };
			}

		}
	}
}
