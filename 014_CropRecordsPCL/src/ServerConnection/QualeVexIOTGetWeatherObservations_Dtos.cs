/*
 * Defines the weather observations request, a serial number with start and end dates defaulting to
 * DateTime.MinValue, and a result that holds a sequence of observation records.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetWeatherObservationsRequestDTO : BaseRequestDTO
    {
        public int SystemSerialNumber { get; set; }
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }

    public class QualeVexIOTGetWeatherObservationsResultDTO : BaseResultDTO<IEnumerable<WeatherObservationRecord>>
    {
    }
}
