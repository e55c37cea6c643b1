/*
 * Handles the maintenance operation that deletes a single topic history record. The JSON payload
 * supplies the history ID, the repository fetches the record, and its Delete is awaited. A result
 * row echoing the operation ID reports success, a missing record or the exception text.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.MaintenanceOperations
{
	public class DeleteFileSyncTopicHistoryByFileSyncTopicHistoryIDRequest
	{
		public Guid FileSyncTopicHistoryID { get; set; } = Guid.Empty;
	}

	public class DeleteFileSyncTopicHistoryByFileSyncTopicHistoryIDRequestProcessor
	{
		public static async Task<SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO> DeleteFileSyncTopicHistoryByFileSyncTopicHistoryID(GetFileSyncMaintenanceOperationsResultRowDTO request, IFileSyncTopicHistoryRepository fileSyncTopicHistoryRepository)
		{
			SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO retval = new SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO();
			retval.FileSyncMaintenanceOperationID = request.FileSyncMaintenanceOperationID;

			try
			{
				DeleteFileSyncTopicHistoryByFileSyncTopicHistoryIDRequest requestObj = JsonConvert.DeserializeObject<DeleteFileSyncTopicHistoryByFileSyncTopicHistoryIDRequest>(request.MaintenanceOperationJson);

				// If the payload lacks the field, the ID is Guid.Empty and the lookup runs with
				// it.
				IFileSyncTopicHistory fsth = await fileSyncTopicHistoryRepository.GetByID(requestObj.FileSyncTopicHistoryID).ConfigureAwait(false);

				if (fsth == null)
				{
					retval.OperationResults = "FileSyncTopicHistory not found";
					return retval;
				}

				await fsth.Delete().ConfigureAwait(false);

				// The success text includes the deleted ID, unlike the file deletion handlers.
				retval.OperationResults = $"FileSyncTopicHistory {requestObj.FileSyncTopicHistoryID} Deleted Successfully";
			}
			catch (Exception ex)
			{
				// Errors are returned as text so the batch that submits these rows is not
				// interrupted.
				retval.OperationResults = ex.ToString();
			}

			return retval;
		}
	}


}
