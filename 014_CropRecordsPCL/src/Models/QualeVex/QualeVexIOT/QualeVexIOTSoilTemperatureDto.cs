/*
 * Carries one soil temperature value tied to a record, a device and a device depth. Extension
 * methods copy it between any two implementations of IQualeVexIOTSoilTemperatureProperties, in
 * either direction.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSoilTemperatureDto : IQualeVexIOTSoilTemperatureProperties
{
    public Guid QualeVexIOTSoilTemperatureId { get; set; }
    public Guid QualeVexIOTRecordId { get; set; }
    public string QualeVexIOTDeviceId { get; set; }
    public Guid QualeVexIOTDeviceDepthId { get; set; }
    public double Value { get; set; }
}

public static class QualeVexIOTSoilTemperatureExtensions
{
    /// <summary>
    /// Builds a new DTO holding every property of the source, including its id.
    /// </summary>
    public static QualeVexIOTSoilTemperatureDto ToDto(this IQualeVexIOTSoilTemperatureProperties that)
    {
        var dto = new QualeVexIOTSoilTemperatureDto
        {
            QualeVexIOTSoilTemperatureId = that.QualeVexIOTSoilTemperatureId,
            QualeVexIOTRecordId = that.QualeVexIOTRecordId,
            QualeVexIOTDeviceId = that.QualeVexIOTDeviceId,
            QualeVexIOTDeviceDepthId = that.QualeVexIOTDeviceDepthId,
            Value = that.Value
        };
        return dto;
    }

    /// <summary>
    /// Overwrites that with dto's values. The id is left unchanged unless includeId is true, so an
    /// existing entity can be updated without changing its key.
    /// </summary>
    public static void FromDto(this IQualeVexIOTSoilTemperatureProperties that,
        IQualeVexIOTSoilTemperatureProperties dto, bool includeId = false)
    {
        that.QualeVexIOTRecordId = dto.QualeVexIOTRecordId;
        that.QualeVexIOTDeviceId = dto.QualeVexIOTDeviceId;
        that.QualeVexIOTDeviceDepthId = dto.QualeVexIOTDeviceDepthId;
        that.Value = dto.Value;

        if (includeId)
        {
            that.QualeVexIOTSoilTemperatureId = dto.QualeVexIOTSoilTemperatureId;
        }
    }
}
