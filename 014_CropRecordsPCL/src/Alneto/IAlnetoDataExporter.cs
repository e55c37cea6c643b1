/*
 * Exports a grower's Alneto data for a date range to a destination file path and returns a bool.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoDataExporter
{
    Task<bool> ExportAlnetoDataForGrower(ICompany grower, DateRange dateRange, string destinationFilePath);
}
