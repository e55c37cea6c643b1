/*
 * Maps a crop planting to planting-level info, filling only the crop name (through the crop name
 * factory) and the crop year. Every other property stays null and exports as an empty cell.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

[SRDISingletonAsInterfaces]
public class AlnetoCropPlantingInfoLoader : IAlnetoCropPlantingInfoLoader
{
    private readonly IAlnetoCropNameTypeFactory _alnetoCropNameTypeFactory;

    public AlnetoCropPlantingInfoLoader(IAlnetoCropNameTypeFactory alnetoCropNameTypeFactory)
    {
        _alnetoCropNameTypeFactory = alnetoCropNameTypeFactory;
    }

    public async Task<AlnetoCropPlantingInfo> Load(IFarm farm, IField field, ICropPlanting cropPlanting)
    {
        return new AlnetoCropPlantingInfo
        {
            CropName = _alnetoCropNameTypeFactory.FromCropPlanting(cropPlanting),
            Year = cropPlanting.CropYear,
        };
    }
}
