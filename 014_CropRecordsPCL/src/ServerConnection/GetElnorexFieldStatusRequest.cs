/*
 * Requests the ElnoRex status of one field on one farm for a given year, including its name, crop,
 * row spacing, whether it has a boundary, planting entries with acres, and a map status and file
 * name. The extension method sits in a static class whose name does not match it, and this has no
 * effect because extension lookup goes by namespace.
 */
namespace CropRecordsPCL.ServerConnection;

public static class FarmAdminGetFieldCropDetailsRequestDTO_ServerRequest
{
    public static async Task<GetElnorexFieldStatusResultDTO?> GetElnorexFieldStatus(this MELLAREXServerConnection serverConnection, Guid fieldId, Guid farmId, int year)
    {
        var request = new GetElnorexFieldStatusRequestDTO() { FieldID = fieldId, FarmID = farmId, Year = year };

        var result = await serverConnection.SimpleServerRequest<GetElnorexFieldStatusRequestDTO, GetElnorexFieldStatusResultDTO>(request, cancellationToken: CancellationToken.None).ConfigureAwait(false);

        if (!result.Success)
            return null;

        return result.Result;
    }
}

public class GetElnorexFieldStatusRequestDTO
{
    public Guid FieldID { get; set; } = Guid.Empty;
    public Guid FarmID { get; set; } = Guid.Empty;
    public int Year { get; set; }
}

/// <summary>
/// Has no Success or Errors flags, so the wrapper's result is the only failure signal and a failed
/// call yields null.
/// </summary>
public class GetElnorexFieldStatusResultDTO
{
    public Guid FieldID { get; set; } = Guid.Empty;
    /// <summary>
    /// The strings and the planting list default to empty values, so a new reply holds no null
    /// references.
    /// </summary>
    public string FieldName { get; set; } = "";
    public string Crop { get; set; } = "";
    public double RowSpacing { get; set; }
    public bool HasFieldBoundary { get; set; }

    public List<GetElnorexFieldStatus_CropPlanting_DTO> CropPlantingDetails { get; set; } = [];

    public string SwatMapStatus { get; set; } = "";
    public string SwatMapFileName { get; set; } = "";
}

public class GetElnorexFieldStatus_CropPlanting_DTO
{
    public double Acres { get; set; }
    public Guid CropPlantingID { get; set; } = Guid.Empty;
}
