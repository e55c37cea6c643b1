/*
 * Sends a complete set of role flags for one farm contact to the server and returns the request it
 * sent together with the server's result. Every flag is sent on each call, so the caller supplies
 * the value of each role, not just the roles being changed.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class SetFarmContactPermissionsRequest
{
    public static async Task<(SetFarmContactPermissionsRequestDTO, SetFarmContactPermissionsResultDTO)> SetFarmContactPermissions(this MELLAREXServerConnection serverConnection, Guid farmContactID, bool isConsultant, bool isFarmer, bool isSprayOperator, bool isHarvesterOperator, bool isVariableRateOperator, bool isSeederOperator, bool isSoilTestOperator, bool isFieldOperator, bool isFertilizerOperator, bool isFieldScoutingOperator)
    {
        // The parameter isHarvesterOperator is assigned to IsHarvestOperator; the names differ but
        // they carry the same flag.
        var req = new SetFarmContactPermissionsRequestDTO()
        {
            FarmContactID = farmContactID,
            IsConsultant = isConsultant,
            IsFarmer = isFarmer,
            IsSprayOperator = isSprayOperator,
            IsHarvestOperator = isHarvesterOperator,
            IsVariableRateOperator = isVariableRateOperator,
            IsSeederOperator = isSeederOperator,
            IsSoilTestOperator = isSoilTestOperator,
            IsFieldOperator = isFieldOperator,
            IsFertilizerOperator = isFertilizerOperator,
            IsFieldScoutingOperator = isFieldScoutingOperator,
        };

        // The request is held in req so that it can be returned alongside the result.
        var result = await serverConnection.SimpleServerRequest<SetFarmContactPermissionsRequestDTO, SetFarmContactPermissionsResultDTO>(req).ConfigureAwait(false);

        // On success the caller gets back the exact request object next to the server's result. On
        // failure both tuple elements are null, so check either one before use.
        return result.Success ? (req, result.Result): (null, null);
    }
}

public class SetFarmContactPermissionsRequestDTO
{
    public Guid FarmContactID { get; set; } = Guid.Empty;
    public bool IsConsultant { get; set; }
    public bool IsFarmer { get; set; }
    public bool IsSprayOperator { get; set; } = false;
    public bool IsHarvestOperator { get; set; } = false;
    public bool IsVariableRateOperator { get; set; } = false;
    public bool IsSeederOperator { get; set; } = false;
    public bool IsSoilTestOperator { get; set; } = false;
    public bool IsFieldOperator { get; set; } = false;
    public bool IsFertilizerOperator { get; set; } = false;
    public bool IsFieldScoutingOperator { get; set; } = false;
}

public class SetFarmContactPermissionsResultDTO
{
    public bool Errors { get; set; } = false;
    public bool Success { get; set; } = false;
}
