namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// Pairs a requested measurement with its definition report value. It has no JSON attributes,
    /// so serializing it uses the C# member names as they stand.
    /// </summary>
    public class JSONMachineMonitoringMultipleMachineMeasurements
    {
        public PossibleMeasurementDefinitions measurement { get; set; }
        public JSONMachineMonitoringMachineMeasurementsMeasurementDefinitionReportResponseValue MachineMeasurementDefinition { get; set; }
    }

    /// <summary>
    /// A measurement that can be requested: its definition name and id.
    /// </summary>
    public class PossibleMeasurementDefinitions
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}
