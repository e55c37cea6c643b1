/*
 * One daily normal for a field: an integer Day with precipitation, potential evapotranspiration,
 * and high and low temperatures.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDaymetNormals;

public interface IQualeVexIOTDaymetNormalsProperties
{
    Guid QualeVexIOTDaymetNormalId { get; set; }
    Guid FieldId { get; set; }
    int Day { get; set; }
    double Precipitation { get; set; }
    double PotentialEvapotranspiration { get; set; }
    double TemperatureHigh { get; set; }
    double TemperatureLow { get; set; }
}
