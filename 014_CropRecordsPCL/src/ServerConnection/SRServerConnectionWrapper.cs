/*
 * Builds one SRServerConnection2 from the given settings and passes each call through to it.
 * GetCurrentServerConnection is the single point that picks the target. ClientDeviceVersion and
 * ApiURL are read from that instance on every access, while ClientDeviceUser is kept on the
 * wrapper itself. The wrapper exposes only interface members, so anything SRServerConnection2
 * offers beyond MELLAREXServerConnection is not reachable through it.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.FileDownloads;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
	/// <summary>
	/// Facade that sends every MELLAREXServerConnection call to a single SRServerConnection2 instance.
	/// </summary>
	public class SRServerConnectionWrapper : MELLAREXServerConnection
	{
		private readonly SRServerConnection2 _srServerConnection2;

		public SRServerConnectionWrapper(IServiceProvider loggerServiceProvider,IClientDeviceUser clientDeviceUser,
			CRHttpWrapper crHttpWrapper, string apiUrl, string clientDeviceVersion, IParentWindowLocator parentWindowLocator
			, ILoginTokenProvider loginTokenProvider)
		{
			// A null service provider gives a null logger, which SRServerConnection2 accepts. A
			// provider without an ILogger registration makes GetRequiredService throw here.
			var logger1 = loggerServiceProvider?.GetRequiredService<ILogger<SRServerConnection2>>();
			_srServerConnection2 = new SRServerConnection2(logger1, clientDeviceUser, crHttpWrapper, apiUrl, clientDeviceVersion,parentWindowLocator,loginTokenProvider);
			// Comes from the same argument given to the inner connection, so both report the same
			// user object.
			ClientDeviceUser = clientDeviceUser;
		}

		public IClientDeviceUser ClientDeviceUser { get; }
		public string ClientDeviceVersion => GetCurrentServerConnection().ClientDeviceVersion;
		public string ApiURL => GetCurrentServerConnection().ApiURL;

		/// <summary>
		/// Always returns the one instance built in the constructor. Because it is typed as the
		/// interface, forwarded calls reach interface members only.
		/// </summary>
		private MELLAREXServerConnection GetCurrentServerConnection()
		{
			return _srServerConnection2;
		}

		/// <summary>
		/// Returns the inner task directly, so results and exceptions come from SRServerConnection2
		/// unchanged.
		/// </summary>
		public Task<SRServerRequestResult<TResultType>> SimpleServerRequest<TRequestType, TResultType>(TRequestType request, CancellationToken cancellationToken = default)
		{
			return GetCurrentServerConnection().SimpleServerRequest<TRequestType, TResultType>(request, cancellationToken);
		}

		public Task<string> SimpleServerDownloadBytesRequest<TRequestType>(TRequestType request, CancellationToken cancellationToken, CRFileDownloadProcessor? processor = null)
		{
			return GetCurrentServerConnection().SimpleServerDownloadBytesRequest(request, cancellationToken, processor);
		}

		public Task<bool> SimpleServerDownloadFileRequest<TRequestType>(TRequestType request, CancellationToken cancellationToken = default, CRFileDownloadProcessor? processor = null)
			where TRequestType : SRServerDownloadFileRequestBaseDTO
		{
			return GetCurrentServerConnection().SimpleServerDownloadFileRequest(request, cancellationToken, processor);
		}

		public Task<CRFileDownloadStatus?> SimpleServerDownloadFileWithStatusRequest<TRequestType>(TRequestType request, CRFileDownloadProcessor processor, CancellationToken cancellationToken = default)
			where TRequestType : SRServerDownloadFileRequestBaseDTO
		{
			return GetCurrentServerConnection().SimpleServerDownloadFileWithStatusRequest(request, processor, cancellationToken);
		}


		public Task<bool> DownloadMapTile(string mapType, int x, int y, int z, string destinationFilePath, CancellationToken cancellationToken)
		{
			return GetCurrentServerConnection().DownloadMapTile(mapType, x, y, z, destinationFilePath, cancellationToken);
		}

		/// <summary>
		/// Logout and LogoutEverywhere await the inner call instead of returning its task; the
		/// resulting bool is the same.
		/// </summary>
		public async Task<bool> Logout(CancellationToken cancellationToken)
		{
			return await GetCurrentServerConnection().Logout(cancellationToken);
		}

		public async Task<bool> LogoutEverywhere(CancellationToken cancellationToken)
		{
			return await GetCurrentServerConnection().LogoutEverywhere(cancellationToken);
		}
	}
}
