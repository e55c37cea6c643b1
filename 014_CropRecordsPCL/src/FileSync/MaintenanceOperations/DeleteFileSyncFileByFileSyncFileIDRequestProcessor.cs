/*
 * Handles the maintenance operation that deletes one file sync file record by its ID. The
 * operation's JSON payload is deserialized into the small request class below. The record is then
 * fetched from the repository and deleted. The result row echoes the operation ID and carries a
 * plain-text outcome.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.MaintenanceOperations
{
	public class DeleteFileSyncFileByFileSyncFileIDRequest
	{
		/// <summary>
		/// Stays Guid.Empty when the payload omits the field, and the lookup then runs with that
		/// empty ID.
		/// </summary>
		public Guid FileSyncFileID { get; set; } = Guid.Empty;
	}

	public class DeleteFileSyncFileByFileSyncFileIDRequestProcessor
	{
		public static async Task<SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO> DeleteFileSyncFileByFileSyncFileID(GetFileSyncMaintenanceOperationsResultRowDTO request, IFileSyncFileRepository fileSyncFileRepository)
		{
			SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO retval = new SubmitResultsForFileSyncMaintenanceOperationsRequestRowDTO();
			retval.FileSyncMaintenanceOperationID = request.FileSyncMaintenanceOperationID;

			// Any failure, including malformed JSON, is caught and its full text is stored as the
			// result, so the caller always gets a row back instead of an exception.
			try
			{
				DeleteFileSyncFileByFileSyncFileIDRequest deleteFileSyncFileRequest = JsonConvert.DeserializeObject<DeleteFileSyncFileByFileSyncFileIDRequest>(request.MaintenanceOperationJson);

				IFileSyncFile file = await fileSyncFileRepository.GetByID(deleteFileSyncFileRequest.FileSyncFileID).ConfigureAwait(false);

				// A missing record is reported as a result message, not raised as an error.
				if (file == null)
				{
					retval.OperationResults = "FileSyncFile not found";
					return retval;
				}

				await file.Delete();

				retval.OperationResults = "FileSyncFile Deleted Successfully";
			}
			catch (Exception ex)
			{
				retval.OperationResults = ex.ToString();
			}

			return retval;
		}
	}


}
