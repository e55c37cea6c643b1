/*
 * Saved surface estimation state for one device: a stage two day count plus accumulated stage two
 * evaporation and rain, all held as doubles.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSurfaceEstimationStateProperties
{
    Guid QualeVexIOTSurfaceEstimationStateId { get; set; }
    string QualeVexIOTDeviceId { get; set; }
    double StageTwoDays { get; set; }
    double StageTwoEvapAccum { get; set; }
    double StageTwoRainAccum { get; set; }
}
