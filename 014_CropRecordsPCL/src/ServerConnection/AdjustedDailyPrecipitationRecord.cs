/*
 * Holds one day's precipitation amount (Mm) with its source, which defaults to "Gauge".
 */
using System;

namespace CropRecordsPCL.ServerConnection
{
    public class AdjustedDailyPrecipitationRecord
    {
        public DateTime Date { get; set; }
        public double Mm { get; set; }        
        public string Source { get; set; } = "Gauge";
    }
}
