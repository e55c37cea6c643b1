/*
 * Handles the maintenance operation that deletes every file sync file record linked to one topic
 * history ID. The JSON payload gives the history ID, the repository returns the matching file
 * records, and each one is deleted. The outcome is written as text on a result row that echoes the
 * operation ID.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.MaintenanceOperations
{
	public class DeleteFileSyncFileByFileSyncTopicHistoryIDRequest
	{
		public Guid FileSyncTopicHistoryID { get; set; } = Guid.Empty;
	}

	public class DeleteFileSyncFileByFileSyncTopicHistoryIDRequestProcessor
	{
		public static async Task<SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO> DeleteFileSyncFileByFileSyncTopicHistoryID(GetFileSyncMaintenanceOperationsResultRowDTO request, IFileSyncFileRepository fileSyncFileRepository)
		{
			SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO retval = new SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO();
			retval.FileSyncMaintenanceOperationID = request.FileSyncMaintenanceOperationID;

			try
			{
				DeleteFileSyncFileByFileSyncTopicHistoryIDRequest deleteFileSyncFileRequest = JsonConvert.DeserializeObject<DeleteFileSyncFileByFileSyncTopicHistoryIDRequest>(request.MaintenanceOperationJson);

				// When the ID is Guid.Empty, the lookup is skipped and the row comes back with
				// only the operation ID set and no result text.
				if (deleteFileSyncFileRequest.FileSyncTopicHistoryID != Guid.Empty)
				{
					List<IFileSyncFile> lfsf = await fileSyncFileRepository.GetByFileSyncTopicHistoryID(deleteFileSyncFileRequest.FileSyncTopicHistoryID).ConfigureAwait(false);
					if (lfsf.Count > 0)
					{
						// Files are deleted one at a time; if one deletion throws, the earlier
						// ones stay deleted and the exception text becomes the result.
						foreach (IFileSyncFile file in lfsf)
							await file.Delete().ConfigureAwait(false);

						retval.OperationResults = "FileSyncFile Deleted Successfully";
						return retval;
					}
					else
					{
						retval.OperationResults = "FileSyncFiles not found";
						return retval;
					}
				}

			}
			catch (Exception ex)
			{
				retval.OperationResults = ex.ToString();
			}

			return retval;
		}

	}
}
