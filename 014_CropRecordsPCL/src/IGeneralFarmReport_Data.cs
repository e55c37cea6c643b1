// Encapsulates our own data for a general farm report. Will allow for tracking changes between data versions.
public interface IGeneralFarmReport_Data
{
    /// <summary>
    /// Version tag, so stored report data can be told apart across versions.
    /// </summary>
    public string ReportDataVersion {get; set;}        
}
