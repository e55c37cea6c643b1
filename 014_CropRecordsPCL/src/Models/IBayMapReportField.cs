/*
 * Link row that places one bay map in a bay map report, exposing the map both by ID and as an
 * object.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IBayMapReportField
    {
        Guid BayMapID { get; set; }
        IBayMap IBayMap { get; set; }
        Guid BayMapReportFieldID { get; set; }
        Guid BayMapReportID { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
    }
}
