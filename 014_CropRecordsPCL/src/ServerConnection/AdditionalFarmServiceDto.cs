namespace CropRecordsPCL.ServerConnection;

/// <summary>
/// An optional service that can be switched on for a farm, such as SWAT-CAM or YPP.
/// It is a sort of feature flag collection that allows the service provider to create plugins
/// </summary>
public class AdditionalFarmServiceDto
{
    public Guid AdditionalFarmServiceId { get; set; }
    public string ServiceName { get; set; }
    public string DisplayName { get; set; }
    public bool DefaultEnabled { get; set; }
}
