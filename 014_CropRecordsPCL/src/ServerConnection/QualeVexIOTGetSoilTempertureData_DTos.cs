/*
 * Defines the soil temperature request, with an optional start date, end date and depth and a
 * required serial number, and a result that holds a sequence of soil temperature DTOs.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public class GetSoilTemperatureDataRequestDTO
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public double? Depth { get; set; }
        public int SystemSerialNumber { get; set; }
    }

    public class GetSoilTemperatureDataResultDTO : BaseResultDTO<IEnumerable<QualeVexWeatherDataSoilTemperatureDto>>
    {
    }
}
