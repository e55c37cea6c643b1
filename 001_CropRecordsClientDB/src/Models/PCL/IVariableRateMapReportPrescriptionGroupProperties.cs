namespace CropRecordsPCL.Models
{
    /// <summary>
    /// The stored values of a prescription group of a variable-rate map report.
    /// </summary>
    public interface IVariableRateMapReportPrescriptionGroupProperties
    {
        System.Guid VariableRateMapReportPrescriptionGroupID { get; set; }
    }
}
