/*
 * Links a weather station serial to a field and a farm, with install and uninstall dates and an
 * Active flag.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

public interface IQualeVexIOTFieldMappingProperties
{
    Guid QualeVexIOTFieldMappingId { get; set; }
    int QualeVexIOTWeatherStationSerialNumber { get; set; }
    Guid FieldId { get; set; }
    Guid FarmId { get; set; }
    DateOnly InstallDate { get; set; }
    DateOnly UninstallDate { get; set; }
    bool Active { get; set; }
}
