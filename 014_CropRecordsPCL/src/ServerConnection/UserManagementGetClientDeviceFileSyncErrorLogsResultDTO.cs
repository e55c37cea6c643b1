/*
 * Result shape for a list of client device file-sync error logs: an Errors flag plus a Logs list
 * that starts empty rather than null.
 */
using System.Text.Json;
using System.Collections.Generic;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public class UserManagementGetClientDeviceFileSyncErrorLogsResultDTO 
	{
		public bool Errors { get; set; }
		public List<ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Result_Log_V1> Logs { get; set; } = new List<ServerSync_UserManagement_GetClientDeviceFileSyncErrorLogs_Result_Log_V1>();
	}
}
