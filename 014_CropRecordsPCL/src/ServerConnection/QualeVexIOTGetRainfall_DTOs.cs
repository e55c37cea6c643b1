/*
 * Defines the rainfall request, a serial number with start and end dates defaulting to
 * DateTime.MinValue, and a result with its own Success flag, error text and two record sequences.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDaymetNormals;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetRainfallRequestDTO : BaseRequestDTO
    {
        public int SystemSerialNumber { get; set; }
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MinValue;
    }

    public class QualeVexIOTGetRainfallResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = string.Empty;
        /// <summary>
        /// Both sequences start as empty collections, so a new result can be enumerated without a
        /// null check.
        /// </summary>
        public IEnumerable<RainfallRecord> RainfallRecords { get; set; } = [];
        public IEnumerable<QualeVexIOTDaymetNormalsDto> DaymetRecords { get; set; } = [];
    }
}
