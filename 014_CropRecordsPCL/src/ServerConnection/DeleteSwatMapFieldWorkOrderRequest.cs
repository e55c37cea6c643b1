/*
 * Asks the server to delete one SwatMap field work order by its ID. It returns the result DTO, or
 * null when the request wrapper reports failure.
 */
using System.Text.Json;

namespace CropRecordsPCL.ServerConnection;

public static class DeleteSwatMapFieldWorkOrderRequest
{
    public static async Task<DeleteSwatMapFieldWorkOrderResultDTO?> DeleteSwatMapFieldWorkOrder(this MELLAREXServerConnection serverConnection, Guid fieldWorkOrderID)
    {
        var request = new DeleteSwatMapFieldWorkOrderRequestDTO()
        {
            FieldWorkOrderID = fieldWorkOrderID,
        };

        var result = await serverConnection.SimpleServerRequest<DeleteSwatMapFieldWorkOrderRequestDTO, DeleteSwatMapFieldWorkOrderResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class DeleteSwatMapFieldWorkOrderRequestDTO
{
    public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
}

public class DeleteSwatMapFieldWorkOrderResultDTO
{
    public bool Errors { get; set; } = false;

    /// <summary>
    /// Has no initializer, so it holds the enum's zero value until the server sets it. Read it
    /// together with Success and Errors.
    /// </summary>
    public DeleteSwatMapFieldWorkOrderErrorCode ErrorCode { get; set; }
    public bool Success { get; set; } = false;

    public string ErrorMessage { get; set; } = "";
}
