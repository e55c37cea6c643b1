/*
 * Requests the ElnoRex 3D viewer farm list for one contact ID and returns the reply, or null when
 * the call fails.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection;

public static class GetElnoRex3dViewerFarmsForUserRequest
{
    public static async Task<GetElnoRex3dViewerFarmsForUserResultDTO?> GetElnoRex3dViewerFarmsForUser(this MELLAREXServerConnection serverConnection, Guid ContactID)
    {
        var request = new GetElnoRex3dViewerFarmsForUserRequestDTO() { ContactID = ContactID };

        var result = await serverConnection.SimpleServerRequest<GetElnoRex3dViewerFarmsForUserRequestDTO, GetElnoRex3dViewerFarmsForUserResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnoRex3dViewerFarmsForUserRequestDTO
{
    /// <summary>
    /// Left at Guid.Empty unless set, so a request built without a contact sends the empty GUID.
    /// </summary>
    public Guid ContactID { get; set; } = Guid.Empty;
}

public class GetElnoRex3dViewerFarmsForUserResultDTO
{
    /// <summary>
    /// The reply's own Errors and Success flags are returned unread, because the null check above
    /// uses the wrapper's flag.
    /// </summary>
    public bool Errors { get; set; }
    public bool Success { get; set; }
    public List<FarmDto> Farms { get; set; } = [];
}
