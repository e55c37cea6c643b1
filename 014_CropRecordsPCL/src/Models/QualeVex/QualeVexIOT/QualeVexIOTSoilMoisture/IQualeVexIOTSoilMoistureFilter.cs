/*
 * Exposes a read-only Result property for a soil moisture filter.
 */
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture
{
    public interface IQualeVexIOTSoilMoistureFilter
    {
        QualeVexIOTSoilMoistureFilterResult Result { get; }
    }
}
