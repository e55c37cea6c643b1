/*
 * Uploads the sync service log to the server for Windows64 or unset client types. The log is moved
 * from common application data to a file named with a timestamp, read in full or only its tail
 * when long, sent, and deleted only after a successful upload. Any exception is logged and not
 * rethrown, and the timer is always stopped.
 */
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using CropRecordsPCL.Timing;


namespace CropRecordsPCL.FileSync
{
	[SRDISingleton]
	public class FileSyncErrorLogSender 
	{

		private readonly ILogger<FileSyncErrorLogSender> logger;
		private readonly ICRIO cRIO;

		public FileSyncErrorLogSender(
			ILogger<FileSyncErrorLogSender> logger,
			ICRIO crIO)
		{
			this.logger = logger;
			this.cRIO = crIO;
		}

		public async Task SendErrorLogsToServer(CRFileSyncClientOptions fileSyncClientOptions,
			CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
		{
			var timerSendingLogs = TimingAnalyzer.Start($"ClientDeviceUser_FileSync.SendLogsToServer");
		
			try
			{
				if (fileSyncClientOptions.ClientType == CRFileSyncClientType.NotSet ||
				    fileSyncClientOptions.ClientType == CRFileSyncClientType.Windows64)
				{
					var path1 = cRIO.Path.Combine(new FilePathApp(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)),
						new FilePathApp("CropRecords"),
						new FilePathApp("CropRecordsFileSyncServiceLog.txt"));
					if (cRIO.File.Exists(path1))
					{
						var date1 = DateTime.UtcNow;
						// The tick count of the current UTC time gives each moved log its own
						// name.
						var newLogFilePath = new FilePathApp(@"C:\CropRecordsFileSyncServiceLog" +
						                                       date1.Ticks.ToString(System.Globalization.CultureInfo.InvariantCulture) + ".txt");

						//move it because we don't want to lock it up in the windows service, move it to a temp name
						cRIO.File.Move(path1, newLogFilePath);
						if (cRIO.File.Exists(newLogFilePath))
						{
							string log1;
							var newLogFilePathfi = cRIO.File.GetFileInfo(newLogFilePath);

							int maxFileSize = 10000000;
							// Files longer than 10,000,000 are read with ReadLastText using that
							// limit, so only the end of the log is sent.
							if (newLogFilePathfi.Length > maxFileSize)
							{
								log1 = cRIO.File.ReadLastText(newLogFilePath, maxFileSize);
							}
							else
							{
								log1 = cRIO.File.ReadAllText(newLogFilePath);
							}

							var result1 = await UploadFileSyncLogFile_ServerRequest.UploadFileSyncLogFile(serverConnection, "",
								log1).ConfigureAwait(false);
							// If the upload fails, the moved file stays where it is; later runs
							// only check the original log path.
							if (result1 != null && result1.Success)
							{
								//delete the log because it was successfully uploaded
								try
								{
									cRIO.File.Delete(newLogFilePath);
								}
								catch { }  //if it doesn't work well that's okay, it will be overwritten next time around
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				logger?.LogError($"Error FileSyncErrorLog_Manager.SendErrorLogsToServer() Failed:{e}");
			}
			timerSendingLogs.Stop();
		}
	}
}
