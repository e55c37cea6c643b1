/*
 * Storage form of a precipitation correction, keyed by weather-station serial number and year. It
 * wraps the full correction DTO and a create date held as a long. The extensions copy these
 * properties into a new DTO or onto an existing target.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTPrecipitationCorrectionStorageDto : IQualeVexIOTPrecipitationCorrectionProperties
{
    public Guid QualeVexIOTPrecipitationCorrectionId { get; set; } = Guid.Empty;
    public int QualeVexIOTWeatherStationSerialNumber { get; set; }
    public int Year { get; set; }
    /// <summary>
    /// Starts as an empty correction, so Corrections is non-null by default.
    /// </summary>
    public QualeVexIOTPrecipitationCorrectionDto Corrections { get; set; } = new();
    public long CreateDate { get; set; }
}

public static class QualeVexIOTPrecipitationCorrectionPropertiesExtensions
{
    /// <summary>
    /// Copies all five properties, including the correction id.
    /// </summary>
    public static QualeVexIOTPrecipitationCorrectionStorageDto ToDto(this IQualeVexIOTPrecipitationCorrectionProperties source)
    {
        return new QualeVexIOTPrecipitationCorrectionStorageDto()
        {
            QualeVexIOTPrecipitationCorrectionId = source.QualeVexIOTPrecipitationCorrectionId,
            QualeVexIOTWeatherStationSerialNumber = source.QualeVexIOTWeatherStationSerialNumber,
            Year = source.Year,
            Corrections = source.Corrections,
            CreateDate = source.CreateDate
        };
    }

    /// <summary>
    /// Copies serial number, year, corrections and create date; the target keeps its id unless
    /// includeId is true.
    /// </summary>
    public static void FromDto(
        this IQualeVexIOTPrecipitationCorrectionProperties target,
        IQualeVexIOTPrecipitationCorrectionProperties source,
        bool includeId = false)
    {
        target.QualeVexIOTWeatherStationSerialNumber = source.QualeVexIOTWeatherStationSerialNumber;
        target.Year = source.Year;
        target.Corrections = source.Corrections;
        target.CreateDate = source.CreateDate;
        if (includeId)
        {
            target.QualeVexIOTPrecipitationCorrectionId = source.QualeVexIOTPrecipitationCorrectionId;
        }
    }
}
