/*
 * Collects export rows for one field. It reads the field's crop plantings within the date range,
 * loads the field info once, and then gathers rows planting by planting, appending them in order.
 * The field info, including its boundary lookup, is fetched only when at least one planting
 * exists.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

[SRDISingletonAsInterfaces]
public class AlnetoFieldDataLoader : IAlnetoFieldDataLoader
{
    private readonly IFieldRepository _fieldRepository;
    private readonly IAlnetoCropPlantingDataLoader _alnetoCropPlantingDataLoader;
    private readonly IAlnetoFieldInfoLoader _alnetoFieldInfoLoader;

    public AlnetoFieldDataLoader(IFieldRepository fieldRepository,
        IAlnetoCropPlantingDataLoader alnetoCropPlantingDataLoader, IAlnetoFieldInfoLoader alnetoFieldInfoLoader)
    {
        _fieldRepository = fieldRepository;
        _alnetoCropPlantingDataLoader = alnetoCropPlantingDataLoader;
        _alnetoFieldInfoLoader = alnetoFieldInfoLoader;
    }

    public async Task<List<AlnetoDataRow>> LoadAlnetoDataForField(ICompany grower, IFarm farm, IField field,
        Helper.DateRange dateRange)
    {
        var cropPlantings = _fieldRepository.CropPlantingsForDateRange(field, dateRange);

        if (cropPlantings.Count == 0)
        {
            return new List<AlnetoDataRow>();
        }
        
        var retval = new List<AlnetoDataRow>();
        // One info instance is passed to every planting, so all rows of this field reference the
        // same object. Changing it after loading would change every one of those rows.
        var alnetoFieldInfo = await _alnetoFieldInfoLoader.Load(farm, field);

        foreach (var cropPlanting in cropPlantings)
        {
            var alnetoDataRows = await _alnetoCropPlantingDataLoader.LoadAlnetoDataForCropPlanting(grower, farm, field, 
                alnetoFieldInfo, cropPlanting, dateRange);
            
            retval.AddRange(alnetoDataRows);
        }

        return retval;
    }
}
