/*
 * Fetches the consultant groups for one farm. The extension method wraps the farm ID in a request
 * DTO and sends it through SimpleServerRequest with no cancellation. It returns null on a failed
 * request and otherwise the result DTO, which carries the farm's name and two separate group
 * lists, ConsultantGroups and OtherConsultantGroups.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
	public static class FarmManagementGetConsultantGroupsRequest
	{
		public static async Task<FarmManagementGetConsultantGroupsResultDTO?> FarmManagementGetConsultantGroups(
			this MELLAREXServerConnection serverConnection,
			Guid farmID
			)
		{
			var payload = new FarmManagementGetConsultantGroupsRequestDTO()
			{
				FarmID = farmID
			};

			var result = await serverConnection.SimpleServerRequest<FarmManagementGetConsultantGroupsRequestDTO, FarmManagementGetConsultantGroupsResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class FarmManagementGetConsultantGroupsRequestDTO
	{
		public Guid FarmID { get; set; } = Guid.Empty;
	}

	public class FarmManagementGetConsultantGroupsResultDTO
	{
		public bool Errors { get; set; } = false;
		public Guid FarmID { get; set; } = Guid.Empty;
		public string FarmName { get; set; } = "";
		/// <summary>
		/// Both lists start out empty, so a result object built without them holds empty lists
		/// rather than null.
		/// </summary>
		public List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1> ConsultantGroups { get; set; } = new List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1>();
		public List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1> OtherConsultantGroups { get; set; } = new List<ServerSync_FarmManagement_GetConsultantGroups_ConsultantGroup_V1>();
	}
}
