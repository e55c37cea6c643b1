/*
 * Computes plant available water for a serial number in three ways: as a series over a date range,
 * broken down by depth on one date, or broken down by zone on one date.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTPlantAvailableWaterProcessor
{
    Task<IEnumerable<QualeVexIOTPlantAvailableWaterDto>> ProcessByTimeAsync(int serialNumber,
        DateTime startDate,
        DateTime endDate);
    Task<IEnumerable<QualeVexIOTPlantAvailableWaterByDepthDto>> ProcessByDepthAsync(int serialNumber,
        DateTime date);

    Task<IEnumerable<QualeVexIOTPlantAvailableWaterByZoneDto>> ProcessByZoneAsync(int serialNumber, DateTime date);
}
