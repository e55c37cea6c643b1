/*
 * Declares the members that every format version of a prescription's JSON data exposes: zone
 * count, per-zone acre and yield arrays, products and mods, identifiers for base map and operation
 * type, derived totals and averages, and serialization back to JSON through ToJson.
 */
namespace CropRecordsPCL.Models;

/// <summary>
/// The data of a variable-rate prescription (its JSON), whatever its format version.
/// </summary>
public interface IVariableRatePrescription_Data
{
    string ReportDataVersion { get; set; }
    int NumberOfZones { get; set; }
    string LegendColors { get; set; }
    string Crop { get; set; }
    string LastCrop { get; set; }
    string YieldGoal { get; set; }
    string YieldGoalUnit { get; set; }
    string ProteinGoal { get; set; }
    string Notes { get; set; }
    string MachineController { get; set; }
    string PrescriptionFile { get; set; }
    double[] ZoneAcres { get; set; }
    double[] YieldGoals { get; set; }
    VRMRProduct[] Products { get; set; }
    VariableRatePrescriptionMod_ViewModel[] Mods { get; set; }
    System.Guid PrescriptionOperationTypeID { get; set; }
    SwatConstants.VariableRatePrescriptions.BaseMaps.Values BaseMap { get; set; }
    bool IsFlatRate { get; set; }
    Guid? ElnoRexMapID { get; set; }
    string ElnoRexDetectionType { get; set; }
    string MapSHA1Checksum { get; set; }
    /// <summary>
    /// These three are getters only, so callers cannot set them through this interface;
    /// implementations supply them.
    /// </summary>
    double TotalAcres { get; }
    double YieldGoalAverage { get; }
    double[] ProductAverages { get; }
    void UpdateDataFromPrescriptionType(string prescriptionType);
    string ToJson();
}
