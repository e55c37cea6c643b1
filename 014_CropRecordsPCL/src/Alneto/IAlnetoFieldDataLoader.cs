/*
 * Loads the Alneto rows for one field, given its grower and farm, within a date range.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoFieldDataLoader
{
    Task<List<AlnetoDataRow>> LoadAlnetoDataForField(ICompany grower, IFarm farm, IField field, DateRange dateRange);
}
