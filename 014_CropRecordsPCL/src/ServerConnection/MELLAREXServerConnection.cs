/*
 * Server connection contract that exposes the device user, client version and API URL, and offers
 * generic request, download, map tile and logout calls. SimpleServerRequest wraps its typed result
 * in SRServerRequestResult. The file download calls require requests that implement
 * SRServerDownloadFileRequestBaseDTO, which carries the destination path and file name. Each
 * download call can take a CRFileDownloadProcessor.
 */
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
	public interface MELLAREXServerConnection
	{
		IClientDeviceUser ClientDeviceUser { get; }

		String ClientDeviceVersion { get; }

		String ApiURL { get; }

		Task<SRServerRequestResult<ResultType>>
			SimpleServerRequest<RequestType, ResultType>(RequestType request, CancellationToken cancellationToken = default);

		// Will automatically determine the filename based on value in content disposition header.
		Task<string>
			SimpleServerDownloadBytesRequest<TRequestType>(TRequestType request, CancellationToken cancellationToken,
				CRFileDownloadProcessor processor = null);

		Task<bool>
			SimpleServerDownloadFileRequest<TRequestType>(TRequestType request, CancellationToken cancellationToken = default,
				CRFileDownloadProcessor processor = null)
			where TRequestType : SRServerDownloadFileRequestBaseDTO;

		/// <summary>
		/// Unlike the bool form above, this one requires the processor and returns a
		/// CRFileDownloadStatus.
		/// </summary>
		Task<CRFileDownloadStatus> SimpleServerDownloadFileWithStatusRequest<TRequestType>(TRequestType request,
			CRFileDownloadProcessor processor, CancellationToken cancellationToken = default)
			where TRequestType : SRServerDownloadFileRequestBaseDTO;

		Task<bool> DownloadMapTile(string mapType, Int32 x, Int32 y, Int32 z, string destinationFilePath,
			CancellationToken cancellationToken);

		Task<bool> Logout(CancellationToken cancellationToken);

		Task<bool> LogoutEverywhere(CancellationToken cancellationToken);
	}


	public interface SRServerDownloadFileRequestBaseDTO
	{
		string DestinationFilePath { get; set; }

		string DestinationFileName { get; set; }
	}
}
