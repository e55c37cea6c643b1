/*
 * Loads a farm's fields together with its UTM zone and hemisphere. The extension method sends the
 * farm ID through SimpleServerRequest with no cancellation. It returns null on a failed request
 * and otherwise the result DTO with its Fields list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmGetFields_ServerRequest
	{
		public static async Task<FarmGetFieldsResultDTO?> FarmGetFields(
			this MELLAREXServerConnection serverConnection,
			Guid farmID
			)
		{
			var payload = new FarmGetFieldsRequestDTO()
			{
				FarmID = farmID
			};

			var result = await serverConnection.SimpleServerRequest<FarmGetFieldsRequestDTO, FarmGetFieldsResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmGetFieldsRequestDTO
	{
		public Guid FarmID { get; set; } = Guid.Empty;
	}

	public class FarmGetFieldsResultDTO
	{
		public Guid FarmID { get; set; } = Guid.Empty;
		public string FarmName { get; set; } = "";
		/// <summary>
		/// A result object built without these values keeps the defaults 13 and true.
		/// </summary>
		public int UtmZoneInt { get; set; } = 13;
		public bool IsNorthernHemisphere { get; set; } = true;
		public List<FarmGetFieldsResult_Field_DTO> Fields { get; set; } = new List<FarmGetFieldsResult_Field_DTO>();
	}

	public class FarmGetFieldsResult_Field_DTO
	{
		public Guid FieldID { get; set; } = Guid.Empty;
		public string FieldName { get; set; } = "";
		public string LandLocation { get; set; } = "";
		public string FileSyncDirectoryName { get; set; } = "";
		public long AcresNominal { get; set; }
		public double AcresGPS { get; set; }
		public string AcresUnit { get; set; } = "";
	}
}
