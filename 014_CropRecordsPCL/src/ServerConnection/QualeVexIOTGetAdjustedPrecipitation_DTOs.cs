/*
 * Holds the request for adjusted precipitation for one serial number and year. The result reports
 * its own Success and ErrorMessage alongside a list of dated rainfall values, each with a sequence
 * number; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetAdjustedPrecipitationRequestDTO
    {
        public int SerialNumber { get; set; }
        public int Year { get; set; }
    }

    public class QualeVexIOTGetAdjustedPrecipitationResultDTO
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public List<AdjustedRainfallRecord> Data { get; set; } = new List<AdjustedRainfallRecord>();
    }

    public class AdjustedRainfallRecord
    {
        public DateTime RecordDate { get; set; }
        public double RainfallValue { get; set; }
        public int SequenceNumber { get; set; }
    }
}
