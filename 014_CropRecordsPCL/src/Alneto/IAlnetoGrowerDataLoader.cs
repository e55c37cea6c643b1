/*
 * Loads a grower's Alneto data for a date range, returning an AlnetoData object rather than a row
 * list.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoGrowerDataLoader
{
    Task<AlnetoData> LoadAlnetoDataForGrower(ICompany grower, DateRange dateRange);
}
