/*
 * Computes soil profile results from profile properties and soil data, given a depth offset in
 * centimetres. CalculateMany does the same for several profiles against one shared soil data
 * sequence.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public interface IQualeVexIOTSoilProfileCalculator
    {
        SoilProfileCalculationResult Calculate(IQualeVexIOTSoilProfileProperties profile, 
            IEnumerable<QualeVexIOTSoilDto> soilData, double depthOffsetCm);

        IEnumerable<SoilProfileCalculationResult> CalculateMany(IEnumerable<IQualeVexIOTSoilProfileProperties> profiles, 
            IEnumerable<QualeVexIOTSoilDto> soilData, double depthOffsetCm);
    }
}
