/*
 * Loads the Alneto rows for one farm of a grower within a date range.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoFarmDataLoader
{
    Task<List<AlnetoDataRow>> LoadAlnetoDataForFarm(ICompany grower, IFarm farm, DateRange dateRange);
}
