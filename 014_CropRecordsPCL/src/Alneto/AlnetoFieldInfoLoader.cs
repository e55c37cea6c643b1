/*
 * Builds field-level info from the field and farm records: the field name, the GPS acreage, the
 * farm's country, and the boundary GeoJSON fetched by field ID. State, county and RM number are
 * set to empty strings.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field;
using CropRecordsPCL.Models.Field.FieldRegion;

namespace CropRecordsPCL.Alneto;

[SRDISingletonAsInterfaces]
public class AlnetoFieldInfoLoader : IAlnetoFieldInfoLoader
{
    IFieldRegionAsyncRepository _fieldRegionAsyncRepository;

    public AlnetoFieldInfoLoader(IFieldRegionAsyncRepository fieldRegionAsyncRepository)
    {
        _fieldRegionAsyncRepository = fieldRegionAsyncRepository;
    }
    
    public async Task<AlnetoFieldInfo> Load(IFarm farm, IField field)
    {
        // The boundary query runs inside the initializer with CancellationToken.None, so it cannot
        // be cancelled.
        return new AlnetoFieldInfo()
        {
            FieldName = field.FieldName,
            PlantableAcres = field.AcresGPS,
            CountryName = farm.Country,
            StateName = "", 
            CountyName = "",
            RmNumber = "",
            FieldBound = await _fieldRegionAsyncRepository.FieldBorderGeoJsonAsync(field.FieldID, false, CancellationToken.None),
        };
    }
}
