/*
 * Builds an edit request from the name, owning company, notes, seeding month and day, cover day
 * count and optional enabled flag, then sends it through SimpleServerRequest and returns null if
 * the request fails.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class AdminEditElnoRexRequest
    {
        public static async Task<AdminEditElnoRexResultDTO?> AdminEditElnoRex(this MELLAREXServerConnection serverConnection, string elnoRexName, Guid ownedByCompanyID, string notes, int averageSeedingDateMonth, int averageSeedingDateDay, int daysUntilFiftyPercentCover, bool? enabled)
        {
            var dto = new AdminEditElnoRexRequestDTO
            {
                OwnedByCompanyID = ownedByCompanyID,
                ElnoRexName = elnoRexName,
                Notes = notes,
                AverageSeedingDateMonth = averageSeedingDateMonth,
                AverageSeedingDateDay = averageSeedingDateDay,
                DaysUntilFiftyPercentCover = daysUntilFiftyPercentCover,
                Enabled = enabled
            };
            var result = await serverConnection.SimpleServerRequest<AdminEditElnoRexRequestDTO, AdminEditElnoRexResultDTO>(dto).ConfigureAwait(false);
            // Only the wrapper's Success is checked here, so the returned DTO's own Errors and
            // Success flags are left for the caller to read.
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
