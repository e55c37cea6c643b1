/*
 * One sampling point for a field: its number, latitude and longitude, label, a sampled flag, the
 * creation time in ticks and the contact. ExistsInDatabase is get-only.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldSoilSamplingHistory
    {
        Guid FieldSoilSamplingHistoryID { get; set; }
        Guid FieldID { get; set; }
        int PointNumber { get; set; }
        double Lat { get; set; }
        double Lon { get; set; }
        bool Sampled { get; set; }
        long DateCreatedTicks { get; set; }
        string Label { get; set; }
        Guid ContactID { get; set; }
        bool ExistsInDatabase { get; }
    }
}
