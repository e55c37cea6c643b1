/*
 * Loads the details of one field by ID: name, land location, file-sync directory, nominal and GPS
 * acreage with their unit, and the companies linked to the field. The extension method sends the
 * ID through SimpleServerRequest with no cancellation. It returns null on a failed request and
 * otherwise the result DTO.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmAdminGetFieldDetailsRequest
	{
		public static async Task<FarmAdminGetFieldDetailsResultDTO?> FarmAdminGetFieldDetails(
			this MELLAREXServerConnection serverConnection,
			Guid fieldID
			)
		{
			var payload = new FarmAdminGetFieldDetailsRequestDTO()
			{
				FieldID = fieldID
			};

			var result = await serverConnection.SimpleServerRequest<FarmAdminGetFieldDetailsRequestDTO, FarmAdminGetFieldDetailsResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmAdminGetFieldDetailsRequestDTO
	{
		public Guid FieldID { get; set; } = Guid.Empty;
	}

	public class FarmAdminGetFieldDetailsResultDTO
	{
		public Guid FieldID { get; set; } = Guid.Empty;
		public string FieldName { get; set; } = "";
		public string LandLocation { get; set; } = "";
		public string FileSyncDirectoryName { get; set; } = "";
		/// <summary>
		/// AcresNominal is a whole number while AcresGPS is fractional; AcresUnit is a separate
		/// string sent with both values.
		/// </summary>
		public long AcresNominal { get; set; }
		public double AcresGPS { get; set; }
		public string AcresUnit { get; set; } = "";
		/// <summary>
		/// Each linked company is reduced to its ID and name.
		/// </summary>
		public List<FarmAdminGetFieldDetailsResult_Company_DTO> Companies { get; set; } = new List<FarmAdminGetFieldDetailsResult_Company_DTO>();
	}

	public class FarmAdminGetFieldDetailsResult_Company_DTO
	{
		public Guid CompanyID { get; set; } = Guid.Empty;
		public string CompanyName { get; set; } = "";
	}
}
