namespace CropRecordsPCL.Models;

/// <summary>
/// Reporting details kept with a variable-rate prescription.
/// </summary>
public class VrMapRxReportingDetailsDto
{
    public VrMapRxReportingDetailsDto Clone()
    {
        return (VrMapRxReportingDetailsDto)MemberwiseClone();
    }
}
