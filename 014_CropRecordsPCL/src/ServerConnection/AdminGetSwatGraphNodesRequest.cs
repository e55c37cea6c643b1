/*
 * Requests the Swat graph nodes and edges for one field and year.
 */
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.ServerConnection;

public static class AdminGetSwatGraphNodesRequest
{
    public static async Task<AdminGetSwatGraphNodesResultDTO> GetAdminSwatGraphNodes(
        this MELLAREXServerConnection serverConnection,
        Guid fieldID,
        int year)
    {
        var requestDTO = new AdminGetSwatGraphNodesRequestDTO
        {
            FieldID = fieldID,
            Year = year
        };

        var result = await serverConnection.SimpleServerRequest
            <AdminGetSwatGraphNodesRequestDTO, AdminGetSwatGraphNodesResultDTO>(requestDTO).ConfigureAwait(false);

        // On failure this returns an empty result with empty Nodes and Edges lists instead of
        // null. Callers can iterate without a null check, but they cannot tell a failure from an
        // empty graph.
        if (!result.Success)
        {
            return new AdminGetSwatGraphNodesResultDTO();
        }

        return result.Result;
    }
}
