/*
 * Fetches EULA information for a user and contact. The extension method sends both IDs through
 * SimpleServerRequest with no cancellation. It returns null when the request fails and otherwise
 * the result DTO with its UserEulaInformation.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using NLog;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetUserEulaInformationRequest
    {
        public static async Task<GetUserEulaInformationResultDTO?> GetUserEulaInformationAsync(
            this MELLAREXServerConnection serverConnection,
            Guid userId,
            Guid contactId
        )
        {
            var payload = new GetUserEulaInformationRequestDTO()
            {
                UserId = userId,
                ContactId = contactId
            };

            var result = await serverConnection.SimpleServerRequest<GetUserEulaInformationRequestDTO, GetUserEulaInformationResultDTO>(payload, CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class GetUserEulaInformationRequestDTO
    {
        /// <summary>
        /// With no initializer this still defaults to Guid.Empty, the same as ContactId.
        /// </summary>
        public Guid UserId { get; set; }

        public Guid ContactId { get; set; } = Guid.Empty;
    }

    public class GetUserEulaInformationResultDTO
    {
        /// <summary>
        /// This has no initializer, so it is null unless the reply sets it.
        /// </summary>
        public UserEulaInformation UserEulaInformation { get; set; }
    }
}
