/*
 * Asks the server to add field-sharing permissions for one farm, covering a list of farms and a
 * list of fields. It returns the result DTO, or null when the request wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class AddFarmFieldSharingPermissionsRequest
{
    public static async Task<AddFarmFieldSharingPermissionsResultDTO?> AddFarmFieldSharingPermissions(this MELLAREXServerConnection serverConnection, Guid farmID, List<Guid> farmIDs, List<Guid> fieldIDs)
    {
        // Both lists go into the request by reference as passed, with no copying or validation,
        // and an empty list is sent as an empty list.
        var request = new AddFarmFieldSharingPermissionsRequestDTO()
        {
            FarmID = farmID,
            FarmIDs = farmIDs,
            FieldIDs = fieldIDs,
        };

        var result = await serverConnection.SimpleServerRequest<AddFarmFieldSharingPermissionsRequestDTO, AddFarmFieldSharingPermissionsResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class AddFarmFieldSharingPermissionsRequestDTO
{
    public Guid FarmID { get; set; } = Guid.Empty;
    public List<Guid> FarmIDs { get; set; } = new List<Guid>();
    public List<Guid> FieldIDs { get; set; } = new List<Guid>();
}

public class AddFarmFieldSharingPermissionsResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;

    public string ErrorMessage { get; set; } = "";
}
