/*
 * Stored precipitation-correction record: a Guid id, the weather station serial and year it
 * covers, the corrections object, and a creation date held as a long.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTPrecipitationCorrectionProperties
{
    Guid QualeVexIOTPrecipitationCorrectionId { get; set; }
    int QualeVexIOTWeatherStationSerialNumber { get; set; }
    int Year { get; set; }
    
    QualeVexIOTPrecipitationCorrectionDto Corrections { get; set; }
    long CreateDate { get; set; }
}
