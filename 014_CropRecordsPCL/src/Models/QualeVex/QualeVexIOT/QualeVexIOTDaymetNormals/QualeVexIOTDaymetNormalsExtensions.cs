/*
 * Copies daily normal values between any two IQualeVexIOTDaymetNormalsProperties objects. ToDto
 * builds a new DTO that carries every value, including the id. FromDto overwrites an existing
 * object in place and copies the id only when the caller asks for it.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDaymetNormals;

public static class QualeVexIOTDaymetNormalsExtensions
{
    /// <summary>
    /// PotentialEvapotranspiration is copied along with the other values.
    /// </summary>
    public static QualeVexIOTDaymetNormalsDto ToDto(this IQualeVexIOTDaymetNormalsProperties properties)
    {
        return new QualeVexIOTDaymetNormalsDto
        {
            QualeVexIOTDaymetNormalId = properties.QualeVexIOTDaymetNormalId,
            FieldId = properties.FieldId,
            Day = properties.Day,
            Precipitation = properties.Precipitation,
            TemperatureHigh = properties.TemperatureHigh,
            TemperatureLow = properties.TemperatureLow,
            PotentialEvapotranspiration = properties.PotentialEvapotranspiration
        };
    }
    
    /// <summary>
    /// PotentialEvapotranspiration is copied along with the other values.
    /// </summary>
    public static void FromDto(this IQualeVexIOTDaymetNormalsProperties properties, IQualeVexIOTDaymetNormalsProperties dto, bool includeId = false)
    {
        // The target object is changed in place, and nothing new is created or returned.
        properties.FieldId = dto.FieldId;
        properties.Day = dto.Day;
        properties.Precipitation = dto.Precipitation;
        properties.TemperatureHigh = dto.TemperatureHigh;
        properties.TemperatureLow = dto.TemperatureLow;
        properties.PotentialEvapotranspiration = dto.PotentialEvapotranspiration;
        
        // When includeId is false, which is the default, the target keeps its own id. Copying a
        // row with id A onto one with id B leaves the target with B's id but A's values.
        if (includeId)
        {
            properties.QualeVexIOTDaymetNormalId = dto.QualeVexIOTDaymetNormalId;
        }
    }
}
