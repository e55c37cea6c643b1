/*
 * Asks the server for LorbeBex farm and field rows, sending how many days to look back, and
 * returns null when SimpleServerRequest reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsRequest
    {
        public static async Task<GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsResultDTO?> GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDs(this MELLAREXServerConnection serverConnection, int howManyDaysToLookBack)
        {
            // The day count is passed through unchecked, so zero or negative values reach the
            // server as given.
            var dto = new GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsRequestDTO { HowManyDaysToLookBack = howManyDaysToLookBack };
            var result = await serverConnection.SimpleServerRequest<GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsRequestDTO, GetLorbeBexAllLorbeBexFarmFieldsForCompanyIDsResultDTO>(dto).ConfigureAwait(false);
            if (!result.Success)
                return null;
            return result.Result!;
        }
    }
}
