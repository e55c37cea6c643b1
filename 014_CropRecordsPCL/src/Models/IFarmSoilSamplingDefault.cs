/*
 * Soil sampling defaults for a farm, storing settings as named JSON elements plus a
 * database-existence flag.
 */
using System.Collections.Generic;
using System.Text.Json;
using CropRecordsPCL.Models.SoilSamples;

namespace CropRecordsPCL.Models;

public interface IFarmSoilSamplingDefault : IFarmSoilSamplingDefaultProperties
{
    bool ExistsInDatabase { get; }

    Dictionary<string, JsonElement> DefaultSettings { get; set; }
}
