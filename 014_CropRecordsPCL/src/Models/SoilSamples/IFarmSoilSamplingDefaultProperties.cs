/*
 * Per-farm soil sampling defaults: D1Default to D4Default, NumberOfDepthsDefault and JsonVersion,
 * all stored as strings, even the depth count.
 */
using System;

namespace CropRecordsPCL.Models.SoilSamples
{
    public interface IFarmSoilSamplingDefaultProperties
    {
        Guid FarmSoilSamplingDefaultID { get; set; }
        Guid FarmID { get; set; }
        string JsonVersion { get; set; }
        string D1Default { get; set; }
        string D2Default { get; set; }
        string D3Default { get; set; }
        string D4Default { get; set; }
        string NumberOfDepthsDefault { get; set; }
    }
}
