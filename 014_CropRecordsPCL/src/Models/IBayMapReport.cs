/*
 * Report that groups bay maps for a farm and farm contact. It is dated by a 64-bit tick value, and
 * its fields are listed through IBayMapReportFields.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IBayMapReport
    {
        Guid BayMapReportID { get; set; }
        string Description { get; set; }
        IFarmContact IFarmContact { get; set; }
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        Int64 ReportDateTicks { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        Guid RowID();
        void Save();
        List<IBayMapReportField> IBayMapReportFields(bool includeObsolete);
    }
}
