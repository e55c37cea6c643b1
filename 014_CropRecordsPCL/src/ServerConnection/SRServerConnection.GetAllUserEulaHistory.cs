/*
 * Requests one page of user EULA acceptance history, filtered by company, user and contact and
 * bounded by an acceptance-time limit in UTC ticks. The extension method sends all five arguments
 * through SimpleServerRequest with no cancellation. It returns null on failure and otherwise the
 * result DTO. The page fetcher calls this method repeatedly, lowering the tick limit each time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;

namespace CropRecordsPCL.ServerConnection
{
	public static class GetAllUserEulaHistoryRequest
	{
		public static async Task<GetAllUserEulaHistoryResultDTO?> GetAllUserEulaHistory(
			this MELLAREXServerConnection serverConnection,
			long maxAcceptedDateUtcTicks,
			int maxResults,
			Guid companyIDFilter,
			Guid userIDFilter,
			Guid contactIDFilter
			)
		{
			var payload = new GetAllUserEulaHistoryRequestDTO()
			{
				MaxAcceptedDateUtcTicks = maxAcceptedDateUtcTicks,
				MaxResults = maxResults,
				CompanyIDFilter = companyIDFilter,
				UserIDFilter = userIDFilter,
				ContactIDFilter = contactIDFilter
			};

			var result = await serverConnection.SimpleServerRequest<GetAllUserEulaHistoryRequestDTO, GetAllUserEulaHistoryResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

			if (!result.Success)
			{
				return null;
			}

			return result.Result;
		}
	}

	public class GetAllUserEulaHistoryRequestDTO
	{
		/// <summary>
		/// Both limits default to -1 and all three filters to Guid.Empty when a request object is
		/// built without them.
		/// </summary>
		public long MaxAcceptedDateUtcTicks { get; set; } = -1;
		public int MaxResults { get; set; } = -1;

		public Guid CompanyIDFilter { get; set; } = Guid.Empty;

		public Guid UserIDFilter { get; set; } = Guid.Empty;

		public Guid ContactIDFilter { get; set; } = Guid.Empty;
	}

	public class GetAllUserEulaHistoryResultDTO
	{
		/// <summary>
		/// This property has no initializer, so it is null unless the reply sets it; the pager
		/// checks for null before reading it.
		/// </summary>
		public IEnumerable<UserEulaHistoryDTO> UserEulaHistoryList { get; set; }
	}
}
