/*
 * Asks the server to delete one field work order role by its ID. It returns the server's result
 * DTO, or null when the request wrapper reports failure.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class DeleteFieldWorkOrderRoleRequest
{
    public static async Task<DeleteFieldWorkOrderRoleResultDTO?> DeleteFieldWorkOrderRole(this MELLAREXServerConnection serverConnection, Guid fieldWorkOrderRoleID)
    {
        var request = new DeleteFieldWorkOrderRoleRequestDTO()
        {
            FieldWorkOrderRoleID = fieldWorkOrderRoleID,
        };

        var result = await serverConnection.SimpleServerRequest<DeleteFieldWorkOrderRoleRequestDTO, DeleteFieldWorkOrderRoleResultDTO>(request).ConfigureAwait(false);

        // Null covers only a failed call. A returned DTO with Errors set or Success false must
        // still be checked by the caller, along with its ErrorMessage.
        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class DeleteFieldWorkOrderRoleRequestDTO
{
    public Guid FieldWorkOrderRoleID { get; set; } = Guid.Empty;
}

public class DeleteFieldWorkOrderRoleResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;

    public string ErrorMessage { get; set; } = "";
}
