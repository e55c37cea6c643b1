/*
 * Sends a request to link one contact to one farm through the shared server connection. It returns
 * the server's result DTO, or null when the request wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class AddFarmContactRequest
{
    public static async Task<AddFarmContactResultDTO?> AddFarmContact(this MELLAREXServerConnection serverConnection, Guid farmID, Guid contactID)
    {
        var request = new AddFarmContactRequestDTO()
        {
            FarmID = farmID,
            ContactID = contactID,
        };

        var result = await serverConnection.SimpleServerRequest<AddFarmContactRequestDTO, AddFarmContactResultDTO>(request).ConfigureAwait(false);

        // Only a failure of the request wrapper becomes null. A returned DTO can still have Errors
        // or AlreadyExists set, so callers must check those flags themselves.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class AddFarmContactRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
    public Guid ContactID { get; set; } = Guid.Empty;
}

public class AddFarmContactResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;
    public bool AlreadyExists { get; set; } = false;
    public Guid FarmContactID { get; set; } = Guid.Empty;

    public List<string> Changes { get; set; } = new List<string>();
}
