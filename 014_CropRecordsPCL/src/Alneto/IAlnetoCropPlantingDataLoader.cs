/*
 * Loads Alneto rows for one crop planting, taking the field's AlnetoFieldInfo already loaded along
 * with the date range.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoCropPlantingDataLoader
{
    Task<List<AlnetoDataRow>> LoadAlnetoDataForCropPlanting(ICompany grower, IFarm farm, IField field, AlnetoFieldInfo alnetoFieldInfo, ICropPlanting cropPlanting, DateRange dateRange);
}
