/*
 * Asks the server to set a farm's primary service provider and reports only whether the request
 * succeeded.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmAdminSetPrimaryServiceProviderRequest
	{
		public static async Task<bool> FarmAdminSetPrimaryServiceProvider(
			this MELLAREXServerConnection serverConnection,
			Guid farmID,
			Guid primaryServiceProviderID
			)
		{
			var payload = new FarmAdminSetPrimaryServiceProviderRequestDTO()
			{
				FarmID = farmID,
				PrimaryServiceProviderID = primaryServiceProviderID
			};

			var result = await serverConnection.SimpleServerRequest<FarmAdminSetPrimaryServiceProviderRequestDTO, FarmAdminSetPrimaryServiceProviderResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			// The returned bool is the request wrapper's Success; the Success property on the
			// result DTO is never read here.
			return result.Success;
		}
	}

	public class FarmAdminSetPrimaryServiceProviderRequestDTO
	{
		public Guid FarmID { get; set; } = Guid.Empty;
		public Guid PrimaryServiceProviderID { get; set; } = Guid.Empty;
	}

	public class FarmAdminSetPrimaryServiceProviderResultDTO
	{
		public bool Success { get; set; }
	}
}
