/*
 * Turns a revision of a soiltestreportformats row into a version 1 sync object by loading the row
 * for the revision's RowID and copying its values.
 */
using CropRecordsPCL.Sync;
using System;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("soiltestreportformats")]
    public class SoilTestReportFormat_Sync : IObj_Sync
    {
        public SoilTestReportFormat_Sync()
        {
            ObjectName = "soiltestreportformat";
            ObjectNamePlural = "soiltestreportformats";
            LatestVersion = 1;
        }
        protected override object GetSyncObject(Revision revision)
        {
            SoilTestReportFormat soiltestreportformat = new SoilTestReportFormat(revision.DBInfo, revision.RowID);
            // RowID is set again because loading clears the ID when no row exists. Even a missing
            // row therefore yields a sync object that carries the revision's ID.
            soiltestreportformat.SoilTestReportFormatID = revision.RowID;
            return ToSyncObject(soiltestreportformat, revision);
        }
        public object ToSyncObject(SoilTestReportFormat sprayreport, Revision revision)
        {
            object rObj = null;
            try
            {
                Obj_SoilTestReportFormat_V1 Obj_SoilTestReportFormat = new Obj_SoilTestReportFormat_V1();
                Obj_SoilTestReportFormat.SoilTestReportFormatID = sprayreport.SoilTestReportFormatID;
                // For a deleted row or a deleted revision, only the ID is sent. Any exception
                // leaves the result null.
                if (!sprayreport.Deleted && !revision.Deleted)
                {
                    Obj_SoilTestReportFormat.ContactID = sprayreport.ContactID;
                    Obj_SoilTestReportFormat.Description = sprayreport.Description;
                    Obj_SoilTestReportFormat.Format = sprayreport.Format;
                    Obj_SoilTestReportFormat.Obsolete = sprayreport.Obsolete;
                   
                }
                rObj = Obj_SoilTestReportFormat;
            }
            catch
            {

            }
            return rObj;
        }
    }
}
