/*
 * Pairs a weather station with its field mappings; either may be null.
 */
using System.Collections.Generic;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public class QualeVexIOTFullWeatherStationDto
{
    public QualeVexIOTWeatherStationDto? WeatherStation { get; set; }

    public IEnumerable<QualeVexIOTFieldMappingDto>? FieldMappings { get; set; }
}
