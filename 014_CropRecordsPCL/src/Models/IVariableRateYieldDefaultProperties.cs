namespace CropRecordsPCL.Models;

/// <summary>
/// Stored fields of a variable-rate yield default.
/// </summary>
public interface IVariableRateYieldDefaultProperties
{
    System.Guid ContactID { get; set; }
    string Description { get; set; }
    long SortOrder { get; set; }
    System.Guid VariableRateYieldDefaultID { get; set; }
    string YieldDefaultJSON { get; set; }
    string YieldDefaultVersion { get; set; }
    bool Deleted { get; set; }
}
