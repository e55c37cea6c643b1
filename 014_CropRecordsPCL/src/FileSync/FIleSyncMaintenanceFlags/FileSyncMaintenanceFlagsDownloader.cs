/*
 * Fetches file sync maintenance flags from the server and stores each one in the maintenance
 * repository. A null response or one marked with errors ends the call quietly with nothing stored.
 * Otherwise the flags are added one at a time in response order.
 */
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.FileSync.FIleSyncMaintenanceFlags
{
	[SRDISingleton]
	public class FileSyncMaintenanceFlagsDownloader
	{
		private MELLAREXServerConnection _serverConnection;
		private IFileSyncMaintenanceRepository _fileSyncMaintenanceRepository;

		public FileSyncMaintenanceFlagsDownloader(MELLAREXServerConnection serverConnection, IFileSyncMaintenanceRepository fileSyncMaintenanceRepository)
		{
			this._serverConnection = serverConnection;
			_fileSyncMaintenanceRepository = fileSyncMaintenanceRepository;
		}

		public async Task GetFileSyncMaintenanceFlagsFromServer(CancellationToken cancellationToken)
		{
			var response = await GetFileSyncMaintenanceFlagsRequest.GetFileSyncMaintenanceFlags(_serverConnection, cancellationToken).ConfigureAwait(false);
			// A failed or empty fetch is not reported to the caller; the task simply completes, so
			// callers cannot tell it apart from a successful run with no flags.
			if (response is null || response.Errors == true)
			{
				return;
			}

			foreach (var maintenanceFlag in response.MaintenanceFlags)
			{
				// Each add is awaited before the next starts, so flags reach the repository
				// strictly in list order and never concurrently.
				await _fileSyncMaintenanceRepository.AddMaintenanceFlag(maintenanceFlag).ConfigureAwait(false);
			}


		}
	}
}
