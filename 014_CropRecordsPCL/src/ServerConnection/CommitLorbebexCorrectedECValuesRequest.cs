/*
 * Sends a list of corrected EC points to the server inside a
 * CommitLorbeBexLandLocationsRequestDTO. It returns the land-locations result, or null when
 * SimpleServerRequest reports failure.
 */
using CropRecordsPCL.LorbeBex;

namespace CropRecordsPCL.ServerConnection
{
    public static class CommitLorbebexCorrectedECValuesRequest
    {
        public static async Task<CommitLorbeBexLandLocationsResultDTO?> CommitCorrectedECValues(this MELLAREXServerConnection serverConnection, List<JSONCorrectedECs> listOfPointsToBeUpdated)
        {
            // The caller's list is assigned to the DTO, not copied.
            var dto = new CommitLorbeBexLandLocationsRequestDTO { ListOfPointsToBeUpdated = listOfPointsToBeUpdated };
            var result = await serverConnection.SimpleServerRequest<CommitLorbeBexLandLocationsRequestDTO, CommitLorbeBexLandLocationsResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
