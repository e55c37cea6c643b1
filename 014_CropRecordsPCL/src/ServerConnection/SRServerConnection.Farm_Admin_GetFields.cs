/*
 * Loads one farm's fields along with its primary service provider and the service providers
 * available to it. The extension method sends the farm ID through SimpleServerRequest with no
 * cancellation. It returns null on a failed request and otherwise the result DTO. The per-field
 * entries carry the same values as the single-field details reply, without the linked companies.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmAdminGetFieds
	{
		public static async Task<FarmAdminGetFieldsResultDTO?> FarmAdminGetFields(
			this MELLAREXServerConnection serverConnection,
			Guid farmID
			)
		{
			var payload = new FarmAdminGetFieldsRequestDTO()
			{
				FarmID = farmID
			};

			var result = await serverConnection.SimpleServerRequest<FarmAdminGetFieldsRequestDTO, FarmAdminGetFieldsResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmAdminGetFieldsRequestDTO
	{
		public Guid FarmID { get; set; } = Guid.Empty;
	}

	public class FarmAdminGetFieldsResultDTO
	{
		public Guid FarmID { get; set; } = Guid.Empty;
		public string FarmName { get; set; } = "";
		/// <summary>
		/// Both primary provider values default to Guid.Empty and an empty name when the reply does
		/// not set them.
		/// </summary>
		public Guid PrimaryServiceProviderID { get; set; } = Guid.Empty;
		public string PrimaryServiceProviderName { get; set; } = "";
		public List<FarmAdminGetFieldsResult_Field_DTO> Fields { get; set; } = new List<FarmAdminGetFieldsResult_Field_DTO>();
		/// <summary>
		/// Each provider is reduced to a company ID and name; the ID matches what
		/// FarmAdminSetPrimaryServiceProvider takes as its provider argument.
		/// </summary>
		public List<FarmAdminGetFieldsResult_ServiceProvider_DTO> ServiceProviders { get; set; } = new List<FarmAdminGetFieldsResult_ServiceProvider_DTO>();
	}

	public class FarmAdminGetFieldsResult_Field_DTO
	{
		public Guid FieldID { get; set; } = Guid.Empty;
		public string FieldName { get; set; } = "";
		public string LandLocation { get; set; } = "";
		public string FileSyncDirectoryName { get; set; } = "";
		public long AcresNominal { get; set; }
		public double AcresGPS { get; set; }
		public string AcresUnit { get; set; } = "";
	}

	public class FarmAdminGetFieldsResult_ServiceProvider_DTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CompanyName { get; set; } = "";
	}
}
