/*
 * Holds a filter's output: All carries every processed item, Changed holds the subset whose
 * filtered value differs, and ChangedCount is derived from Changed.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

public class QualeVexIOTSoilMoistureFilterResult
{
    public QualeVexIOTSoilMoistureFilterResult(
        List<QualeVexIOTSoilDto> all,
        List<QualeVexIOTSoilDto> changed)
    {
        All = all;
        Changed = changed;
    }

    public List<QualeVexIOTSoilDto> All { get; }
    public List<QualeVexIOTSoilDto> Changed { get; }

    public int ChangedCount => Changed.Count;
}
